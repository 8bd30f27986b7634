#!/usr/bin/env bash
# Builds every part and runs every test: the libraries' tests with dotnet test, 009's under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Enterprise.slnx
dotnet test Enterprise.slnx --no-build
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/HASP4DetectionUtilityTests/bin/Debug/net48/HASP4DetectionUtilityTests.dll
