# Sourced by the start scripts: a private temp folder ($tmp) and the programs started in the background ($pids), all
# stopped (and $tmp removed) when the script ends or gets a signal.
tmp="$(mktemp -d)"
pids=()
stop() {
    trap - EXIT INT TERM
    [ ${#pids[@]} -eq 0 ] || kill "${pids[@]}" 2>/dev/null || true
    wait 2>/dev/null || true
    rm -rf "$tmp"
}
trap stop EXIT
trap 'exit 143' TERM
trap 'exit 130' INT

# waits until the last started program listens on 127.0.0.1:$1
listening() {
    until (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; do
        kill -0 "${pids[-1]}" 2>/dev/null || exit 1
        sleep 0.2
    done
}
