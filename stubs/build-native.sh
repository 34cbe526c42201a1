#!/usr/bin/env bash
# Builds the native stand-ins in stubs/native into the output folders where Mono looks for them.
set -euo pipefail
cd "$(dirname "$0")/.."
