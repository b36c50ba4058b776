#!/usr/bin/env bash
# Builds the back end and runs its tests: installs what is missing (Debian's packages), starts Xvfb
# and MariaDB when they are not running, then builds the solution and runs `dotnet test` on it.
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-complete mariadb-server xvfb python3-aiosmtpd"
missing=""
for p in $packages; do
	dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $missing
fi

# WinForms needs an X display.
export DISPLAY=:99
pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1024x768x24 >/dev/null 2>&1 & sleep 1; }

# MariaDB, with a password user for TCP logins (root logs in by socket only).
mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql -e "CREATE USER IF NOT EXISTS 'ibn'@'%' IDENTIFIED BY 'ibn'; GRANT ALL ON *.* TO 'ibn'@'%'; CREATE USER IF NOT EXISTS 'ibn'@'localhost' IDENTIFIED BY 'ibn'; GRANT ALL ON *.* TO 'ibn'@'localhost';"

# The stand-in schema with its sample data, in the main database ibn and the company database acme.
for db in ibn acme; do
	mysql -e "DROP DATABASE IF EXISTS $db; CREATE DATABASE $db"
	sed 's/^GO$/$$/' stubs/schema/ibn.sql stubs/sample.sql | mysql --delimiter='$$' "$db"
done

dotnet build Backend.slnx
dotnet test Backend.slnx --no-build
