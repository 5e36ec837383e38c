#!/bin/bash
# Runs the built launcher as a user would, one check a job.
exe=$PWD/bin/Debug/net48/RoundArchiveLauncher.exe
cd "$(mktemp -d)"; mkdir bin lone; cp "$exe" lone/
printf '#!/bin/sh\necho $1 >>opened\n' >bin/xdg-open; chmod +x bin/xdg-open
PATH=$PWD/bin:$PATH; pass=0 fail=0
# 0: dialog shown, 1: ended, 2: timed out.
run() {
    mono "$exe" "$@" & p=$!
    for i in $(seq 60); do
        for w in $(xdotool search --onlyvisible --name . 2>/dev/null); do
            [ "$(xdotool getwindowname $w 2>&1)" = "回合档案 · 启动失败" ] && { kill $p; wait $p; return 0; }
        done
        kill -0 $p 2>/dev/null || return 1
        sleep 0.5
    done
    kill $p; wait $p; return 2
}
ok() { if eval "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
ok start 'run -DataDir D --Port 8123 -ArchiveCache C; [ $? = 1 -a -d D -a -d C ] && grep -qx http://localhost:8123/ opened'
ok no-browser 'run -NoBrowser -DataDir E -Port 8124; [ $? = 1 -a -d E ] && ! grep -q 8124 opened'
ok unknown 'run -DataDir D1 -Bogus && [ ! -d D1 ]'
ok value-last 'run -DataDir D2 -Port && [ ! -d D2 ]'
ok no-script 'exe=lone/RoundArchiveLauncher.exe run'
ok script-error 'run -Port abc'
echo "$pass passed, $fail failed"
[ $fail = 0 ]
