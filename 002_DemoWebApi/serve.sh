#!/bin/bash
# Starts the service on http://localhost:15117/: Mono's ASP.NET FastCGI server behind nginx.
set -e
dir="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$dir/src"
mkdir -p "$dir/obj"
fastcgi-mono-server4 /applications=/:"$dir/src" /socket=tcp:127.0.0.1:15118 &
fcgi=$!
nginx -p "$dir/" -c nginx.conf -e stderr &
web=$!
trap 'kill $fcgi $web 2>/dev/null' EXIT
trap exit INT TERM
wait
