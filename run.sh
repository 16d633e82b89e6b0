#!/usr/bin/env bash
# Builds SRAtransfer and starts it under Mono, with the local stand-in servers (stubs/servers.py)
# on 127.0.0.1:${SRA_STUB_PORT:-8731}; without an X display it runs under xvfb-run.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build TransferApplication/TransferApplication.csproj -nologo -v q
store="${SRA_STUB_STORE:-${TMPDIR:-/tmp}/sratransfer-server}"
python3 stubs/servers.py "${SRA_STUB_PORT:-8731}" "$store" stubs/build.json &
server=$!
trap 'kill $server' EXIT
cd TransferApplication/bin/Debug/net48
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then mono SRAtransfer.exe; else xvfb-run -a -s "-screen 0 1280x1024x24" mono SRAtransfer.exe; fi
