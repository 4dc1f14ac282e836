#!/usr/bin/env bash
# Obnomex: build and test (./run.sh test), or start the site (./run.sh start).
set -e
cd "$(dirname "$0")"
PKGS="mono-complete libmono-sqlite4.0-cil mono-fastcgi-server4 nginx-light python3-aiosmtpd sqlite3 libgdiplus"

deps() {
	local missing=""
	for p in $PKGS; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
	if [ -n "$missing" ]; then
		apt-get update -q
		DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
	fi
}

# The site: SQLite database (created from Obnomex.Web/db/schema.sql when missing), the SMTP sink,
# fastcgi-mono-server4 and nginx at http://127.0.0.1:$PORT/. Ctrl-C stops all of them.
start() {
	local webroot="${WEBROOT:-$PWD/Obnomex.Web/src}" port="${PORT:-8080}" fcgi="${FCGI_PORT:-9000}"
	local smtp="${SMTP_HOST:-127.0.0.1}" var="${VAR_DIR:-$PWD/var}"
	deps
	[ -n "$SKIP_BUILD" ] || dotnet build Obnomex.slnx
	mkdir -p "$webroot/resource/includes/xmls" "$webroot/Resources/Datas" "$webroot/Resources/uploads" \
		"$var/mail/cur" "$var/mail/new" "$var/mail/tmp" "$var/nginx"
	local db="$webroot$(sed -n 's/.*key="database" value="\([^"]*\)".*/\1/p' "$webroot/resource/configs/Ini.config")"
	[ -f "$db" ] || sqlite3 "$db" < Obnomex.Web/db/schema.sql
	cat > "$var/nginx/nginx.conf" <<CONF
daemon off;
worker_processes 1;
pid $var/nginx/nginx.pid;
error_log $var/nginx/error.log;
events { worker_connections 256; }
http {
	access_log off;
	charset utf-8;
	client_max_body_size 100m;
	client_body_temp_path $var/nginx/body;
	fastcgi_temp_path $var/nginx/fastcgi;
	proxy_temp_path $var/nginx/proxy;
	uwsgi_temp_path $var/nginx/uwsgi;
	scgi_temp_path $var/nginx/scgi;
	server {
		listen 127.0.0.1:$port;
		root $webroot;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param HTTPS off;
			fastcgi_pass 127.0.0.1:$fcgi;
		}
	}
}
CONF
	local pids=""
	trap 'kill $pids 2>/dev/null; wait; exit 0' INT TERM
	/usr/bin/python3 -m aiosmtpd -n -l "$smtp:25" -c aiosmtpd.handlers.Mailbox "$var/mail" & pids="$pids $!"
	fastcgi-mono-server4 "/applications=/:$webroot" "/socket=tcp:127.0.0.1:$fcgi" & pids="$pids $!"
	nginx -c "$var/nginx/nginx.conf" & pids="$pids $!"
	echo "Obnomex: http://127.0.0.1:$port/  (mail: $var/mail/new)"
	wait
}

case "$1" in
	start)
		start
		;;
	test)
		deps
		dotnet build Obnomex.slnx
		dotnet test Obnomex.slnx --no-build
		;;
	*)
		echo "usage: $0 test|start" >&2
		exit 2
		;;
esac
