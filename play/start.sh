#!/usr/bin/env bash
# Starts the game with its stand-ins: the game server stand-in (port 8090), the chat server
# (ngircd, port 6667) and the host in the foreground; stops what it started when the host quits.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
art=/tmp/play-start-build
dotnet build "$root/play" --artifacts-path "$art" -v q -clp:ErrorsOnly -nologo >&2
dotnet build "$root/stubs/GameServer" --artifacts-path "$art" -v q -clp:ErrorsOnly -nologo >&2
# Debian's package may start its own service on 6667 with its own config: this start uses play/ngircd.conf.
command -v ngircd >/dev/null || { apt-get update -qq && apt-get install -y -qq ngircd >/dev/null && { service ngircd stop >/dev/null 2>&1 || true; }; }

pids=()
trap 'for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done' EXIT
if ! curl -s -o /dev/null 127.0.0.1:8090/api/user/Version; then
  dotnet "$art/bin/GameServer/debug/GameServer.dll" 8090 "$root/stubs/GameServer/data.json" >/tmp/play-gameserver.log 2>&1 &
  pids+=($!)
  for _ in $(seq 50); do curl -s -o /dev/null 127.0.0.1:8090/api/user/Version && break; sleep 0.2; done
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/6667) 2>/dev/null; then
  ngircd --nodaemon --config "$root/play/ngircd.conf" >/tmp/play-ngircd.log 2>&1 &
  pids+=($!)
fi
dotnet "$art/bin/Play/debug/Play.dll" "$root"
