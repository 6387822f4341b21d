#!/bin/sh
# Fetches the example page, picks a month and year (the month list posts back and fills the days),
# then posts an address, a day and a note with Show, and prints what the page read back.
# Usage: sh check.sh http://127.0.0.1:8091/Default.aspx
set -e
url=${1:-http://127.0.0.1:8091/Default.aspx}
page=$(curl -sf "$url")
echo "$page" | grep -o 'name="Address[0-9]*"' | tr '\n' ' '; echo
echo "$page" | grep -o 'window.top.location.replace' | head -1
echo "$page" | grep -o '<!-- .* -->'
echo "$page" | grep -o 'onkeypress="[^"]*"'
field() { echo "$1" | grep -o "id=\"$2\" value=\"[^\"]*\"" | sed 's/.*value="//; s/"$//'; }
page=$(curl -sf "$url" --data-urlencode "__VIEWSTATE=$(field "$page" __VIEWSTATE)" \
	--data-urlencode "__EVENTVALIDATION=$(field "$page" __EVENTVALIDATION)" \
	-d __EVENTTARGET=ctl00 -d __EVENTARGUMENT= -d ctl00=Mar -d ctl02=2004)
echo "days after choosing Mar 2004: $(echo "$page" | grep -c '<option value="[0-9]\{1,2\}">')"
page=$(curl -sf "$url" --data-urlencode "__VIEWSTATE=$(field "$page" __VIEWSTATE)" \
	--data-urlencode "__EVENTVALIDATION=$(field "$page" __EVENTVALIDATION)" \
	-d __EVENTTARGET= -d __EVENTARGUMENT= -d ctl00=Mar -d ctl01=31 -d ctl02=2004 \
	-d Address=192 -d Address2=168 -d Address3=007 -d Address4=1 -d NoteBox=hello -d ShowButton=Show)
echo "$page" | grep -o '<span id="Result">[^<]*</span>'
echo "frame-busting scripts on the post-back: $(echo "$page" | grep -c 'window.top.location' || true)"
