#!/bin/sh
# Starts the ASMX services: fastcgi-mono-server4 on 127.0.0.1:9000 behind nginx on 127.0.0.1:8088.
cd "$(dirname "$0")" && mkdir -p run || exit 1
fastcgi-mono-server4 /applications=/:"$PWD/web" /socket=tcp:127.0.0.1:9000 >run/fastcgi.log 2>&1 &
echo $! >run/fastcgi.pid
exec nginx -p "$PWD/" -c "$PWD/nginx.conf" -e run/error.log
