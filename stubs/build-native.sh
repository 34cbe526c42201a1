#!/usr/bin/env bash
# Builds the native stand-ins in stubs/native into the output folders where Mono looks for them.
set -euo pipefail
cd "$(dirname "$0")/.."
# libkernel32.so (LCMapString through OpenCC), libwinmm.so (waveOut* audio output) and libMsacm32.so (MP3 decoding
# through libmpg123; Mono looks for "Msacm32.dll" as libMsacm32.so) go to
# stubs/native/bin; Mono finds them there through LD_LIBRARY_PATH (test.sh and the README's start command set it).
mkdir -p stubs/native/bin
gcc -shared -fPIC -O2 -Wall -o stubs/native/bin/libkernel32.so stubs/native/kernel32.c -lopencc
gcc -shared -fPIC -O2 -Wall -o stubs/native/bin/libwinmm.so stubs/native/winmm.c -lpthread
gcc -shared -fPIC -O2 -Wall -o stubs/native/bin/libMsacm32.so stubs/native/msacm32.c -lmpg123 -lpthread
