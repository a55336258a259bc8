#!/usr/bin/env bash
# Starts the client VelleRa (which starts SyneVex itself), with the platform stand-in it needs:
# the stand-in is started in the background on its port (PLATFORM_PORT, else 8642) unless one
# answers there already, and stopped when VelleRa exits. Arguments go to VelleRa, e.g. a URL, which
# a running VelleRa is handed and opens. With no DISPLAY it runs under Xvfb, with a window manager
# (openbox, so windows that ask to stay on top do) and a system tray (trayer) for the tray icon.
set -u
cd "$(dirname "$0")"

if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 1280x800x24" env START_SH_TRAY=1 "$0" "$@"
fi

port="${PLATFORM_PORT:-8642}"
answers() { (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; }

pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
if ! answers; then
    mono out/PlatformServer.exe "$port" &
    pids+=($!)
    for _ in $(seq 100); do
        answers && break
        sleep 0.2
    done
fi
if [ -n "${START_SH_TRAY:-}" ]; then
    openbox &
    pids+=($!)
    trayer --edge bottom --align right --widthtype request --height 24 --SetDockType false \
        --transparent false --tint 0xd0d0d0 &
    pids+=($!)
fi

MONO_IOMAP=all mono out/VelleRa.exe "$@"
rc=$?
# On its own Xvfb the display ends with this script: a live updater that VelleRa started (and that
# may have asked it to exit to run a client update) keeps it up until it is done.
if [ -n "${START_SH_TRAY:-}" ]; then
    while pgrep -s 0 -f "BrinovikLiveUpdater.exe|UpdateSetup.exe" >/dev/null; do sleep 1; done
fi
exit $rc
