#!/usr/bin/env bash
# The MariaDB stand-in for the sites' SQL Server database (see the README, "The database: MariaDB stands in for SQL Server").
#   scripts/db.sh start   starts Debian's MariaDB on 127.0.0.1:3306 (installing mariadb-server and creating
#                         its data directory when missing), creates database "melradex" and user
#                         melradex/melradex, loads 003_MelraDexCore/db/schema.sql (tables and stored
#                         procedures; reloading it is harmless) and, while the database holds no site yet,
#                         003_MelraDexCore/db/seed.sql (the demo sites).
#   scripts/db.sh reset   the same, but drops the database first, so schema and seed load afresh.
#   scripts/db.sh stop    stops the server.
# Works as root without systemd: the server runs under mysqld_safe.
set -eu
cd "$(dirname "$0")/.."
DB_DIR=003_MelraDexCore/db
DATA_DIR=/var/lib/mysql
DB_NAME=melradex
DB_USER=melradex
DB_PASSWORD=melradex

sql() { mariadb --protocol=socket -uroot "$@"; }

server_up() { mariadb-admin --protocol=socket -uroot ping >/dev/null 2>&1; }

stop_server() {
  if server_up; then
    mariadb-admin --protocol=socket -uroot shutdown
  fi
}

start_server() {
  if ! command -v mariadbd >/dev/null 2>&1; then
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq >/dev/null
    apt-get install -y -qq mariadb-server mariadb-client >/dev/null
  fi
  server_up && return 0

  mkdir -p /run/mysqld
  chown mysql:mysql /run/mysqld
  if [ ! -d "$DATA_DIR/mysql" ]; then
    mkdir -p "$DATA_DIR"
    chown mysql:mysql "$DATA_DIR"
    mariadb-install-db --user=mysql --datadir="$DATA_DIR" >/tmp/mariadb-install-db.log 2>&1
  fi
  (mysqld_safe --user=mysql --datadir="$DATA_DIR" --bind-address=127.0.0.1 --port=3306 \
     >/tmp/mariadb-server.log 2>&1 &)
  for i in $(seq 1 60); do
    server_up && return 0
    sleep 1
  done
  echo "MariaDB did not start; see /tmp/mariadb-server.log" >&2
  return 1
}

load_database() {
  sql <<SQL
CREATE DATABASE IF NOT EXISTS \`$DB_NAME\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASSWORD';
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASSWORD';
GRANT ALL PRIVILEGES ON \`$DB_NAME\`.* TO '$DB_USER'@'localhost';
GRANT ALL PRIVILEGES ON \`$DB_NAME\`.* TO '$DB_USER'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
  sql "$DB_NAME" < "$DB_DIR/schema.sql"
  local sites
  sites=$(sql -N "$DB_NAME" -e "SELECT COUNT(*) FROM site")
  if [ "$sites" = "0" ]; then
    sql "$DB_NAME" < "$DB_DIR/seed.sql"
  fi
}

case "${1:-start}" in
  start)
    start_server
    load_database
    ;;
  reset)
    start_server
    sql -e "DROP DATABASE IF EXISTS \`$DB_NAME\`"
    load_database
    ;;
  stop)
    stop_server
    ;;
  *)
    echo "usage: $0 start|stop|reset" >&2
    exit 2
    ;;
esac
