#!/bin/sh
# Starts the tests' own MariaDB server (Debian's mariadb-server) unless it already runs: its own
# data folder, a socket and 127.0.0.1:3307 only, utf8mb4 as the server's character set (a key's 16
# arbitrary bytes go into a VARBINARY(16) whatever it is), and a user with a password for the
# key-database tests, which read the connection string from DBSUPPORT_DB. Nothing else is started
# or stopped.
set -e
dir=/tmp/dbsupport-mariadb
if mariadb-admin --socket=$dir/socket ping >/dev/null 2>&1; then
    exit 0
fi
rm -rf $dir
mkdir -p $dir
chown mysql:mysql $dir
mariadb-install-db --user=mysql --datadir=$dir/data --auth-root-authentication-method=socket >$dir/install.log 2>&1
mariadbd --user=mysql --datadir=$dir/data --socket=$dir/socket --pid-file=$dir/pid \
    --bind-address=127.0.0.1 --port=3307 --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
    >$dir/server.log 2>&1 &
for i in $(seq 50); do
    mariadb-admin --socket=$dir/socket ping >/dev/null 2>&1 && break
    sleep 0.2
done
mariadb --socket=$dir/socket -e "CREATE USER 'dbsupport'@'127.0.0.1' IDENTIFIED BY 'dbsupport-test'; GRANT ALL ON *.* TO 'dbsupport'@'127.0.0.1';"
