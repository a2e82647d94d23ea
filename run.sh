#!/bin/bash
# Starts what the program needs on this machine, then the program or its tests:
#   ./run.sh start   MariaDB (loading Database/Northwind.sql when the database is not there yet),
#                    the SQL Server stand-in in stubs/, then the program (under Xvfb without a display)
#   ./run.sh test    the same, loading the database script anew, then the tests
set -e
cd "$(dirname "$0")"
export LANG=en_US.UTF-8

mariadb-admin ping >/dev/null 2>&1 || service mariadb start
if [ "$1" = test ] || ! mariadb -e "USE Northwind" 2>/dev/null; then
    mariadb < Database/Northwind.sql
fi

dotnet build stubs/TdsServer -o stubs/TdsServer/bin/run -v quiet -nologo
dotnet stubs/TdsServer/bin/run/TdsServer.dll &
STAND_IN=$!
trap 'kill $STAND_IN' EXIT
PORT=$(sed -n 's/.*"Port": *\([0-9]*\).*/\1/p' stubs/TdsServer/settings.json)
for i in $(seq 100); do
    (exec 3<>/dev/tcp/localhost/$PORT) 2>/dev/null && break
    sleep 0.2
done

case "$1" in
    start)
        dotnet build Mvc.DerivedPattern.NorthWind.Tutorial.csproj -v quiet -nologo
        if [ -n "$DISPLAY" ]; then
            mono bin/Debug/net48/Mvc.DerivedPattern.NorthWind.Tutorial.exe
        else
            xvfb-run -a mono bin/Debug/net48/Mvc.DerivedPattern.NorthWind.Tutorial.exe
        fi
        ;;
    test)
        xvfb-run -a dotnet test Tests/Mvc.DerivedPattern.NorthWind.Tutorial.Tests.csproj
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
