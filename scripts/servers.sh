#!/usr/bin/env bash
# Installs when missing and starts (or, with "stop", stops) the local servers that the tests and the sites use:
# redis-server, memcached and rabbitmq-server on their default ports, and the Elasticsearch stand-in (stubs/elasticsearch)
# on the port of the public site's app setting MelraDex.ElasticSearch.SearchProvider.ServerPort, on this machine only.
set -u
cd "$(dirname "$0")/.."
es_port=$(sed -n 's/.*"MelraDex.ElasticSearch.SearchProvider.ServerPort" value="\([0-9]*\)".*/\1/p' 002_MelraDexWeb/site/web.config)
es_exe=stubs/elasticsearch/bin/Debug/net48/elasticsearch.exe
if [ "${1:-start}" = "stop" ]; then
  redis-cli -p 6379 shutdown nosave >/dev/null 2>&1
  pkill -x memcached >/dev/null 2>&1
  rabbitmqctl stop >/dev/null 2>&1
  [ -f /tmp/melradex-elasticsearch.pid ] && kill "$(cat /tmp/melradex-elasticsearch.pid)" 2>/dev/null
  rm -f /tmp/melradex-elasticsearch.pid
  exit 0
fi
# installs what is missing from Debian's packages
missing=""
for pair in redis-server:redis-server memcached:memcached rabbitmq-server:rabbitmq-server mono:mono-complete curl:curl; do
  command -v "${pair%%:*}" >/dev/null 2>&1 || missing="$missing ${pair#*:}"
done
if [ -n "$missing" ]; then
  apt-get update -qq >/dev/null
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi
redis-cli -p 6379 ping >/dev/null 2>&1 || redis-server --daemonize yes --dir /tmp --bind 127.0.0.1 --port 6379 >/dev/null
(exec 3<>/dev/tcp/127.0.0.1/11211) 2>/dev/null || memcached -u root -d -l 127.0.0.1 -p 11211
if ! rabbitmqctl -q status >/dev/null 2>&1; then
  (rabbitmq-server >/tmp/rabbitmq-server.log 2>&1 &)
  rabbitmqctl -q await_startup --timeout 120 >/dev/null 2>&1 || { sleep 10; rabbitmqctl -q await_startup --timeout 60; }
fi
if ! curl -s -o /dev/null "http://127.0.0.1:$es_port/"; then
  [ -f "$es_exe" ] || dotnet build stubs/elasticsearch/elasticsearch.csproj -nologo -v q >/dev/null
  # runs from a copy, so that a build can replace the stand-in's files while it runs
  mkdir -p /tmp/melradex-elasticsearch && cp -f "$(dirname "$es_exe")"/* /tmp/melradex-elasticsearch/
  (exec mono /tmp/melradex-elasticsearch/elasticsearch.exe --port "$es_port" </dev/null >/tmp/melradex-elasticsearch.log 2>&1 9>&-) &
  echo $! >/tmp/melradex-elasticsearch.pid
  for i in $(seq 1 50); do curl -s -o /dev/null "http://127.0.0.1:$es_port/" && break; sleep 0.2; done
fi
for i in $(seq 1 30); do redis-cli ping >/dev/null 2>&1 && break; sleep 1; done
