#!/usr/bin/env bash
# Serves an ASMX web root on 127.0.0.1:PORT: Debian's fastcgi-mono-server4 behind nginx-light,
# installed when missing. Runs in the foreground until it is stopped (Ctrl-C).
#   ./serve.sh WEBROOT PORT
set -euo pipefail
root=$(cd "$1" && pwd)
port=$2
fcgi=$((port + 1000))

missing=""
for p in nginx-light mono-fastcgi-server4; do
	dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi

run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
	access_log $run/access.log;
	server {
		listen 127.0.0.1:$port;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param SCRIPT_FILENAME $root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_pass 127.0.0.1:$fcgi;
		}
	}
}
CONF

fastcgi-mono-server4 /applications=/:"$root" /socket=tcp:127.0.0.1:$fcgi &
trap 'kill $! 2>/dev/null' EXIT
nginx -c "$run/nginx.conf"
