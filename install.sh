#!/usr/bin/env bash
# Install step (README), after the build: puts ZendeDex (program 003) where WeldeLio starts it.
# WeldeLio runs "\windows\ZendeDex.exe -callbyLoco_1" when File.Exists("\windows\ZendeDex.exe"). Under Mono:
# - File.Exists looks for the file of that one name in WeldeLio's working folder;
# - Process.Start wants /windows/ZendeDex.exe, then hands the name as written to mono, which opens the working
#   folder's file of that name and looks there for what ZendeDex loads (CHTS.Stubs.dll, libcoredll.so).
# So ZendeDex goes to /windows (with CHTS.Stubs.dll and libcoredll.so, so that it also runs there on its own), and
# WeldeLio's build folder, which holds those two already, gets "\windows\ZendeDex.exe" as a link to it.
set -e
cd "$(dirname "$0")"
mkdir -p /windows
cp 003_CHTSReadWlanStateExe/bin/Debug/net48/{ZendeDex.exe,ZendeDex.exe.config,CHTS.Stubs.dll,libcoredll.so} /windows/
ln -sf /windows/ZendeDex.exe '002_WeldeLio/bin/Debug/net48/\windows\ZendeDex.exe'
