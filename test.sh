#!/bin/bash
# 启动站点后运行测试
set -e
cd "$(dirname "$0")"
./start.sh
dotnet test tests/Typhoon.Tests
