#!/usr/bin/env bash
# Starts (or stops) the web sites on this machine:
#   scripts/site.sh start [public|admin|all]   builds the solution, copies each site's assemblies into
#                                             <site>/bin/, starts MariaDB (scripts/db.sh) and the servers
#                                             (scripts/servers.sh), then the site, and waits until it answers
#   scripts/site.sh stop  [public|admin|all]   stops the site (the database and servers keep running)
# The public site answers on http://localhost:8080/ (its aliases are in 003_MelraDexCore/db/seed.sql).
# The admin site answers on http://localhost:8081/ (its demo admin users sign in with the names and passwords in
# 009_MelraDexAdmin/site/web.config).
# BUILD_SLOT=NAME builds with -p:BuildSlot=NAME (for builds in parallel) and takes the assemblies from there.
#
# Each site runs in xsp4 (stubs/xsp4: Debian's xsp4 4.2 stops at start on Mono 6.8), `mono bin/xsp4.exe --port P
# --root <site folder>`, in the background; its pid is in /tmp/melradex-site-<name>.pid, its log in
# /tmp/melradex-site-<name>.log.
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all

# One line per site: name, port, site folder, then the projects whose build output goes into its bin/
# (the site's own first, then the parts that the code loads by name at run time).
SITES=(
  "public 8080 002_MelraDexWeb/site 002_MelraDexWeb 001_MelraDexCachingRedis 004_MelraDexCachingMemcache 005_MelraDexMessagingRabbit"
  "admin 8081 009_MelraDexAdmin/site 009_MelraDexAdmin 001_MelraDexCachingRedis"
)

site_line() {
  local line
  for line in "${SITES[@]}"; do
    [ "${line%% *}" = "$1" ] && { echo "$line"; return 0; }
  done
  echo "unknown site: $1" >&2
  return 1
}

build() {
  echo "building the solution..."
  dotnet build MelraDex.sln -nologo -v q ${BUILD_SLOT:+-p:BuildSlot=$BUILD_SLOT} >/tmp/melradex-site-build.log 2>&1 9>&- \
    || { grep -E 'error' /tmp/melradex-site-build.log | sort -u | head -20; echo "build failed; see /tmp/melradex-site-build.log" >&2; return 1; }
}

# The build output folder of a project folder.
output_dir() {
  local project
  project=$(basename "$1"/*.csproj .csproj)
  if [ -n "${BUILD_SLOT:-}" ]; then
    echo "/tmp/melradex-slots/$BUILD_SLOT/$project/bin/Debug/net48"
  else
    echo "$1/bin/Debug/net48"
  fi
}

start_site() {
  local line name port dir projects project pid_file log
  line=$(site_line "$1") || return 1
  read -r name port dir projects <<<"$line"
  pid_file=/tmp/melradex-site-$name.pid
  log=/tmp/melradex-site-$name.log

  mkdir -p "$dir/bin" "/tmp/melradex-mail/$name"
  for project in $projects stubs/xsp4; do
    cp -rf "$(output_dir "$project")"/. "$dir/bin/" || return 1
  done

  if [ -f "$pid_file" ] && kill -0 "$(cat "$pid_file")" 2>/dev/null; then
    echo "site $name already runs on port $port"
  else
    (cd "$dir" && exec mono bin/xsp4.exe --port "$port" --root . --nonstop </dev/null >"$log" 2>&1 9>&-) &
    echo $! >"$pid_file"
  fi

  # Ready once a request goes through (the first one compiles the site).
  local i
  for i in $(seq 1 120); do
    if [ "$(curl -s -o /dev/null -m 60 -w '%{http_code}' "http://127.0.0.1:$port/")" != "000" ]; then
      echo "site $name: http://localhost:$port/ (log $log)"
      return 0
    fi
    kill -0 "$(cat "$pid_file")" 2>/dev/null || break
    sleep 1
  done
  echo "site $name did not answer; see $log" >&2
  return 1
}

stop_site() {
  local name pid_file
  name=$(site_line "$1") || return 1
  name=${name%% *}
  pid_file=/tmp/melradex-site-$name.pid
  if [ -f "$pid_file" ]; then
    local pid i
    pid=$(cat "$pid_file")
    kill "$pid" 2>/dev/null
    for i in $(seq 1 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
    rm -f "$pid_file"
  fi
  echo "site $name stopped"
}

action=${1:-start}
which=${2:-all}
if [ "$which" = "all" ]; then
  names=$(for line in "${SITES[@]}"; do echo "${line%% *}"; done)
else
  names=$which
fi

case "$action" in
  start)
    # one start at a time (test projects run in parallel and build the same solution)
    exec 9>/tmp/melradex-site.lock
    flock 9
    build || exit 1
    # (the servers and sites run on, so they don't keep the lock: 9>&-)
    scripts/db.sh start 9>&- || exit 1
    scripts/servers.sh start 9>&-
    for name in $names; do start_site "$name" || exit 1; done
    ;;
  stop)
    for name in $names; do stop_site "$name"; done
    ;;
  *)
    echo "usage: $0 start|stop [public|admin|all]" >&2
    exit 2
    ;;
esac
