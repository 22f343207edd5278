#!/bin/sh
# Sets this machine up to meet the server's connection string (CCashFactory.cs): the MariaDB
# ODBC driver under the name it asks for, root's password, and the schema of `pokladna`.
# Run as root with MariaDB started.
set -e
cd "$(dirname "$0")"
drv=$(dpkg -L odbc-mariadb | grep '/libmaodbc\.so$' | head -n 1)
printf '[MySQL ODBC 3.51 Driver]\nDriver=%s\n' "$drv" | odbcinst -i -d -r >/dev/null
mysql -e "ALTER USER root@localhost IDENTIFIED VIA unix_socket OR mysql_native_password USING PASSWORD('<password>')"
mysql < db/pokladna.sql
