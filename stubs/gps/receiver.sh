#!/usr/bin/env bash
# GPS受信機の代役: socat で疑似端末の組を作り、NMEA ファイルの行を1秒に1行、繰り返し書き込む。
# プログラムのポート欄には /tmp/mellarix-gps を入力する。
# 使い方: bash stubs/gps/receiver.sh [NMEAファイル]（省略時は sample.nmea）
dir=$(cd "$(dirname "$0")" && pwd)
file=${1:-$dir/sample.nmea}
port=/tmp/mellarix-gps
rm -f $port $port-in
socat pty,raw,echo=0,link=$port pty,raw,echo=0,link=$port-in &
trap 'kill $!' EXIT
while [ ! -e $port-in ]; do sleep 0.1; done
exec 3> $port-in
echo "GPS receiver stand-in: port $port"
while true; do
    while IFS= read -r line; do
        printf '%s\r\n' "$line" >&3
        sleep 1
    done < "$file"
done
