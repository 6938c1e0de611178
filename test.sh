#!/usr/bin/env bash
# Builds everything, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MIP_Core_Tool.sln
export MONO_IOMAP=all NTLM_USER_FILE="$PWD/stubs/SqlServer/ntlm_users.txt"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
xvfb-run -a -s "-screen 0 1920x1080x24" mono "$runner" tests/MIP_Core_Tool.Tests/bin/Debug/net48/MIP_Core_Tool.Tests.dll 2>&1 | tee "$log" || status=$?
# The closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
    { read -r total errors failed skipped && echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"; }
exit "$status"
