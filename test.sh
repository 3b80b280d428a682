#!/bin/bash
# Builds and starts the site on a fresh database, runs tests/ against it over HTTP, stops the site.
cd "$(dirname "$0")"
export PORT=${PORT:-8081}
rm -f src/App_Data/Database.db
./run.sh > /tmp/jalvitec-test-site.log 2>&1 &
SITE=$!
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:$PORT/Home/About && break; sleep 2; done
SITE_URL=http://127.0.0.1:$PORT/ dotnet test tests/Jalvitec.Tests.csproj
STATUS=$?
kill $SITE
wait $SITE
exit $STATUS
