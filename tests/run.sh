#!/usr/bin/env bash
# Serves a copy of the site with tests/TreeView.json through start.sh, then checks the tree page
# and its Submit postback with curl.
cd "$(dirname "$0")/.."
site=$(mktemp -d)
cp -r src/. "$site" && rm -rf "$site/bin" "$site/obj" && cp tests/TreeView.json "$site/App_Data/"
./start.sh "$site" > "$site/start.log" 2>&1 &
trap 'kill $!; wait' EXIT
url=http://127.0.0.1:8080/TreeViewExample.aspx
for i in $(seq 120); do page=$(curl -sf $url) && break; sleep 1; done
passed=0 failed=0
check() { # name, expected, actual
    if [ "$2" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); printf 'FAIL %s\n  expected: %s\n  actual:   %s\n' "$1" "$2" "$3"; fi
}
# Posts the form back as a browser does, with the page's hidden fields, the given boxes and the button.
submit() {
    local args=() n v
    while IFS='|' read -r n v; do args+=(--data-urlencode "$n=$v"); done < <(grep -o '<input type="hidden" name="[^"]*" id="[^"]*" value="[^"]*"' <<<"$page" | sed 's/.*name="\([^"]*\)".*value="\([^"]*\)"/\1|\2/')
    for n in "$@"; do args+=(-d "TreeView1_cs_$n=on"); done
    curl -s $url "${args[@]}" -d Button1=Submit
}
alert() { grep -o "alert('[^']*')" <<<"$1"; }

# Each node's position (Root is 0, its children 0_0, 0_1, ...) and name, where it has a checkbox.
tree=$(sed -n 's/.*name="TreeView1_cs_\([0-9_]*\)" type="checkbox" \/><a id="TreeView1_\1_txt"[^>]*>\([^<]*\)<.*/\1 \2/p' <<<"$page")
check "tree nested by ParentID under Root, orphan under Root" "$(printf '0 Root\n0_0 A\n0_0_0 B\n0_0_0_0 O\x27Neil\n0_1 Orphan')" "$tree"

answer=$(submit 0_0_0 0_0_0_0)
check "submit lists the checked nodes" "alert('Selected nodes:\nB 2\nO\u0027Neil 3\n')" "$(alert "$answer")"
check "postback keeps the check marks" 2 "$(grep -c 'type="checkbox" checked="checked"' <<<"$answer")"
check "submit with no box checked" "alert('Selected nodes:\n')" "$(alert "$(submit)")"

echo "$passed passed, $failed failed"
[ $failed = 0 ] || { cat "$site/start.log"; exit 1; }
