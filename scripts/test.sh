#!/usr/bin/env bash
# Builds everything and runs all tests (xunit under Mono) against the local servers and the MariaDB stand-in; the last line is
# "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
scripts/servers.sh start
# the tests read the seed as it stands: the database is loaded afresh, and the DAO results cached in Redis are dropped
scripts/db.sh reset >/dev/null
redis-cli -p 6379 flushall >/dev/null
log=$(mktemp)
# built in parallel, then one test project after another: several of them use the same database and sites
dotnet build MelraDex.sln 2>&1 | tee "$log" | grep -E " error |Build succeeded" | sort -u
rc=${PIPESTATUS[0]}
if [ "$rc" -eq 0 ]; then
  dotnet test MelraDex.sln --no-build -m:1 --logger "console;verbosity=normal" 2>&1 | tee "$log"
  rc=${PIPESTATUS[0]}
fi
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | grep -oE '[0-9]+' | awk '{s+=$1} END{print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | grep -oE '[0-9]+' | awk '{s+=$1} END{print s+0}')
rm -f "$log"
if [ "$rc" -ne 0 ] && [ "$failed" -eq 0 ]; then failed=1; fi
echo "$passed passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
