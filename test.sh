#!/usr/bin/env bash
# Builds both programs and the update-server stand-in, then runs each job as a user would.
# Needs a display for the message boxes: run it as `xvfb-run -a bash test.sh`.
cd "$(dirname "$0")" && top=$PWD
for p in 001_CopyImg 002_UpdateChecker stubs/UpdateServer; do
  dotnet build -v q -nologo "$p" >/dev/null || { echo "build of $p failed"; exit 1; }
done
export MONO_IOMAP=all
t=$(mktemp -d) passed=0 failed=0
trap 'kill $server 2>/dev/null; rm -rf "$t"' EXIT
check() { if "$@"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $*"; fi; }
same() { for f in "$@"; do cmp -s "$f" "$(basename "$f")" || return 1; done; }

# CopyImg: seven images from the working folder into the app data Img folder and C:\VELVEFEN.
cd "$t" && export XDG_CONFIG_HOME=$t/config
img=config/VELVEFEN/Img bmp=C:/VELVEFEN
mkdir -p $img $bmp && echo older > $bmp/sicp3.bmp
for f in IOT.gif iot_logo_s.gif sicp{1..5}.bmp; do echo "$f $RANDOM" > $f; done
copy() { mono "$top/001_CopyImg/bin/Debug/net48/CopyImg.exe" 2> err; }
copies_all() { copy && same $img/IOT.gif $img/iot_logo_s.gif $bmp/sicp{1..5}.bmp; }
check copies_all
no_drive_c() {
  rm -rf C: $img/* && ! copy && grep -q DirectoryNotFoundException err && same $img/IOT.gif $img/iot_logo_s.gif
}
check no_drive_c

# UpdateChecker against the stand-in, configured by its App.config as shipped.
setting() { sed -n "s/.*key=\"$1\" value=\"\([^\"]*\)\".*/\1/p" "$top/002_UpdateChecker/App.config"; }
url=$(setting url) ver=$(setting ver) api=$(setting apiver) port=${url##*:} && port=${port%/}
mkdir -p pub
serve() {
  kill $server 2>/dev/null; wait $server 2>/dev/null
  mono "$top/stubs/UpdateServer/bin/Debug/net48/UpdateServer.exe" "$url" "$1" pub & server=$!
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
  kill -0 $server || { echo "the update-server stand-in did not start"; exit 1; }
}
root=$(xdotool search --maxdepth 0 --name '')
says() {  # starts UpdateChecker, reads its message box as a user would, closes it
  mono "$top/002_UpdateChecker/bin/Debug/net48/UpdateChecker.exe" & local pid=$! win= text=
  for i in $(seq 100); do
    win=$(xdotool search --onlyvisible --maxdepth 1 --name '' | grep -vx "$root" | head -1)
    [ -n "$win" ] && xdotool windowfocus $win key ctrl+c && sleep 0.2 &&
      text=$(xclip -o -selection clipboard -t UTF8_STRING 2>/dev/null) && break
    sleep 0.2
  done
  [ -n "$win" ] && xdotool key Return
  wait $pid || return 1
  for s in "$@"; do [[ $text == *"$s"* ]] || return 1; done
}
serve YOUR_API_TOKEN
published() { printf "$1" > pub/$api; }
published $((ver + 1)) && check says 已有更新版本
published $ver && check says 已是正式發佈最新版本！ "Ver. $ver"
published abc && check says 無法取得最新發佈版次！ "Ver. $ver"
rm pub/$api && check says 無法取得最新發佈版次！
serve another-token && check says Unauthorized
echo "$passed passed, $failed failed"
[ $failed = 0 ]
