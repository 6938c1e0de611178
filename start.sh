#!/usr/bin/env bash
# Starts the SQL Server stand-in with the sample MIP data on port 1433, then the program.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MIP_Core_Tool.sln > /dev/null
dotnet stubs/SqlServer/bin/Debug/net10.0/MipSqlServer.dll 1433 stubs/SqlServer/sample-data.sql &
trap 'kill $!' EXIT
export MONO_IOMAP=all NTLM_USER_FILE="$PWD/stubs/SqlServer/ntlm_users.txt"
if [ -n "${DISPLAY:-}" ]; then
    mono src/bin/Debug/net48/MIP_Core_Tool.exe
else
    xvfb-run -a -s "-screen 0 1920x1080x24" mono src/bin/Debug/net48/MIP_Core_Tool.exe
fi
