#!/usr/bin/env bash
# Obnomex: one command to build and test (./run.sh test) or to start the site (./run.sh start).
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

case "$1" in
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
