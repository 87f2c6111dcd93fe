#!/bin/bash
# Builds the solution, then: start (the service, the YouTube stand-in and the web host, left
# running), stop, or test (start, run the tests, stop).
set -e
cd "$(dirname "$0")"
RUN=$PWD/.run
SVC=$PWD/Lorvibex.Whs.YouTubeDownloader.Service/bin/Debug/net48
export YTD_RUN=$RUN

stop() {
    for pid in "$RUN"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null; rm -f "$pid"; done
    return 0
}

wait_port() {
    for i in $(seq 60); do (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 1; done
    echo "nothing listens on port $1" >&2; return 1
}

start() {
    stop
    dotnet build LorvibexWhsYouTubeDownloader.slnx
    mkdir -p "$RUN/shares/Music" "$RUN/shares/Videos" "$RUN/videos" "$RUN/tmp"
    cat > "$SVC/local.config" <<XML
<appSettings>
  <add key="YouTubeBaseAddress" value="http://127.0.0.1:8733/" />
  <add key="SharedFoldersRoot" value="$RUN/shares" />
</appSettings>
XML
    mono stubs/YouTube/bin/Debug/net48/YouTube.exe 8733 "$RUN/videos" > "$RUN/youtube.log" 2>&1 &
    echo $! > "$RUN/youtube.pid"
    mono-service -l:"$RUN/service.pid" -d:"$SVC" "$SVC/Lorvibex.Whs.YouTubeDownloader.Service.exe"
    fastcgi-mono-server4 /applications=/:"$PWD/site/" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 &
    echo $! > "$RUN/fastcgi.pid"
    nginx -p "$RUN/" -e "$RUN/error.log" -c "$PWD/stubs/nginx.conf"
    wait_port 8733 && wait_port 8732 && wait_port 9000 && wait_port 8080
}

case "$1" in
    start)
        start
        echo "Home page (gadget): http://127.0.0.1:8080/Home.aspx"
        echo "YouTube page:       http://127.0.0.1:8080/Default.aspx"
        echo "Videos for the YouTube stand-in go in $RUN/videos; shared folders are in $RUN/shares"
        ;;
    stop)
        stop
        ;;
    test)
        trap stop EXIT
        start
        dotnet test LorvibexWhsYouTubeDownloader.slnx --no-build
        ;;
    *)
        echo "usage: $0 start|stop|test" >&2; exit 2
        ;;
esac
