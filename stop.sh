#!/usr/bin/env bash
# 停止 start.sh 启动的 nginx 和 fastcgi-mono-server4
cd "$(dirname "$0")"
nginx -p "$PWD/" -c "$PWD/nginx.conf" -s stop 2>/dev/null
pkill -f fastcgi-mono-server4
sleep 1
exit 0
