#!/usr/bin/env bash
# 启动站点：安装所缺的包，启动 PostgreSQL 并建库，编译，再用 fastcgi-mono-server4 和 nginx 提供
# http://127.0.0.1:8080/UsersMgr.aspx ；页面应答后返回，可重复运行。用 root 运行。
set -eu
cd "$(dirname "$0")"
pkgs="mono-devel mono-fastcgi-server4 nginx-light postgresql-15"
if ! dpkg -s $pkgs >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $pkgs
fi

pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start
# 角色与数据库，与 src/MSSQL.cfg.xml 的连接串一致；已有则跳过
if ! runuser -u postgres -- psql -tAc "select 1 from pg_roles where rolname = 'nhdemo'" | grep -q 1; then
    echo "create role nhdemo login password :'pwd'" | runuser -u postgres -- psql -v ON_ERROR_STOP=1 -v pwd=nhdemo
fi
runuser -u postgres -- psql -tAc "select 1 from pg_database where datname = 'nhdemo'" | grep -q 1 ||
    runuser -u postgres -- createdb -O nhdemo nhdemo

dotnet build src

bash stop.sh
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 \
    >/tmp/usersmgr-fastcgi.log 2>&1 &
nginx -p "$PWD/" -c "$PWD/nginx.conf"

for i in $(seq 120); do
    curl -sf -o /dev/null http://127.0.0.1:8080/UsersMgr.aspx && echo "站点已启动：http://127.0.0.1:8080/UsersMgr.aspx" && exit 0
    sleep 1
done
echo "页面没有应答，见 /tmp/usersmgr-fastcgi.log" >&2
exit 1
