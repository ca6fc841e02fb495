#!/usr/bin/env bash
# Builds everything, starts the stand-in gateway in the background, runs the example host on standard
# input from its own folder, and ends the gateway after.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Lanvedor.slnx -v q -nologo | grep -E "error|rror\(s\)" || true
export MONO_IOMAP=all
log=$(mktemp)
(cd stubs/Gateway/bin/Debug/net48 && exec mono Gateway.exe) > "$log" 2>&1 &
gateway=$!
trap 'kill $gateway 2>/dev/null; rm -f "$log"' EXIT
for _ in $(seq 100); do grep -q "gateway pronto" "$log" && break; kill -0 $gateway 2>/dev/null || { cat "$log"; exit 1; }; sleep 0.2; done
cd example/bin/Debug/net48 && mono Example.exe
