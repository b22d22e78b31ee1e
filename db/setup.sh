#!/usr/bin/env bash
# Starts MariaDB when it isn't answering (a second time when a server that was just killed still stands in its pid file), makes the platform database's user and loads schema.sql afresh.
set -e
cd "$(dirname "$0")"
mariadb -e 'SELECT 1' > /dev/null 2>&1 || service mariadb start || service mariadb start
mariadb -e "CREATE USER IF NOT EXISTS 'platform'@'%' IDENTIFIED BY 'platform'; GRANT ALL ON platform.* TO 'platform'@'%';"
mariadb < schema.sql
