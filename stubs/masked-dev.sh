#!/bin/sh
# Host stand-in for the machine's serial ports: runs a command (as root) in a private mount
# namespace whose /dev holds none of this machine's serial ports, only /dev/ttyUSB0, a link to the
# UPS stand-in's port (UPS_PORT_LINK, default /run/ups-standin/ttyUSB0). Mono's serial calls get
# ptyshim.so (built beside this script by .ci/run) so that the stand-in's pseudo-terminal opens.
here=$(cd "$(dirname "$0")" && pwd)
export UPS_PORT_LINK="${UPS_PORT_LINK:-/run/ups-standin/ttyUSB0}"
export LD_PRELOAD="$here/ptyshim.so${LD_PRELOAD:+:$LD_PRELOAD}"
exec unshare -m sh -c '
    set -e
    mount --make-rprivate /
    real=$(mktemp -d)
    mount --rbind /dev "$real"
    mount -t tmpfs -o mode=755 tmpfs /dev
    for node in null zero full random urandom tty; do
        touch "/dev/$node"
        mount --bind "$real/$node" "/dev/$node"
    done
    mkdir /dev/pts /dev/shm
    mount --rbind "$real/pts" /dev/pts
    mount -t tmpfs -o mode=1777 tmpfs /dev/shm
    umount -l "$real"
    rmdir "$real"
    ln -s pts/ptmx /dev/ptmx
    ln -s /proc/self/fd /dev/fd
    ln -s "$UPS_PORT_LINK" /dev/ttyUSB0
    exec "$@"' masked-dev "$@"
