#!/bin/sh
# Stands in for the update server's publishing step: makes tcpspyupdate.zip (the files of a build
# output folder, flat, exe at the root) and tcpspy.txt (the update description) in this folder.
# Usage: ./make-update.sh <build output folder> <version>
set -e
src=$(cd "$1" && pwd)
cd "$(dirname "$0")"
here=$(pwd)
rm -f tcpspyupdate.zip
(cd "$src" && python3 -m zipfile -c "$here/tcpspyupdate.zip" *)
printf 'TcpSpy.Version=%s\nTcpSpy.Url=http://127.0.0.1:8765/tcpspyupdate.zip\n' "$2" > tcpspy.txt
