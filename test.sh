#!/bin/bash
# 启动站点后运行测试
set -e
cd "$(dirname "$0")"
./start.sh
PGPASSWORD=typhoon psql -h 127.0.0.1 -U typhoon -d typhoon -q -f tests/seed.sql
dotnet test tests/Typhoon.Tests
