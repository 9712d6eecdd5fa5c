#!/usr/bin/env bash
# Starts BribeRix on http://127.0.0.1:$BRIBERIX_HTTP_PORT/ with what it needs: the SQL Server stand-in (stubs/SqlServer) on a fresh
# database made by BrinoTor's schema (008_BrinoTor/App_Data/schema.sql) and App_Data/briberix.sql, the Elasticsearch stand-in
# (stubs/Elasticsearch), the IC API stand-in (stubs/IntranetApi) serving $BRIBERIX_IC_DATA, then the web app (this folder) with
# fastcgi-mono-server4 behind nginx (008_BrinoTor/serve-web-app.sh). Builds what is not built yet. Runs until it gets a signal
# (Ctrl-C, kill), then stops everything it started.
# Settings (environment): BRIBERIX_HTTP_PORT (8003), BRIBERIX_FASTCGI_PORT (9003), BRIBERIX_SQL_PORT (14333),
# BRIBERIX_ES_PORT (9203), BRIBERIX_IC_PORT (8103), BRIBERIX_IC_DATA (App_Data/ic-data.json).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/.." && pwd)"
http_port="${BRIBERIX_HTTP_PORT:-8003}"
fastcgi_port="${BRIBERIX_FASTCGI_PORT:-9003}"
export BRIBERIX_SQL_PORT="${BRIBERIX_SQL_PORT:-14333}"
export BRIBERIX_ES_PORT="${BRIBERIX_ES_PORT:-9203}"
export BRIBERIX_IC_PORT="${BRIBERIX_IC_PORT:-8103}"
ic_data="${BRIBERIX_IC_DATA:-$here/App_Data/ic-data.json}"
# The IC client BribeRix is (Web.config icClientName / icAPIKey)
ic_client="$(sed -n 's/.*key="icClientName" value="\([^"]*\)".*/\1/p' "$here/Web.config")"
ic_key="$(sed -n 's/.*key="icAPIKey" value="\([^"]*\)".*/\1/p' "$here/Web.config")"

stub() { echo "$root/stubs/$1/bin/Debug/net10.0/$1.dll"; }
for name in SqlServer Elasticsearch IntranetApi; do
    [ -f "$(stub $name)" ] || dotnet build "$root/stubs/$name/$name.csproj"
done
[ -f "$here/bin/BribeRix.API.dll" ] || dotnet build "$here/BribeRix.API.csproj"

source "$root/008_BrinoTor/background.sh"

dotnet "$(stub SqlServer)" --port "$BRIBERIX_SQL_PORT" --db "$tmp/briberix.db" "$root/008_BrinoTor/App_Data/schema.sql" "$here/App_Data/briberix.sql" &
pids+=($!)
listening "$BRIBERIX_SQL_PORT"
dotnet "$(stub Elasticsearch)" --urls "http://127.0.0.1:$BRIBERIX_ES_PORT" > "$tmp/elasticsearch.log" &
pids+=($!)
listening "$BRIBERIX_ES_PORT"
dotnet "$(stub IntranetApi)" --urls "http://127.0.0.1:$BRIBERIX_IC_PORT" --data "$ic_data" --clientname "$ic_client" --apikey "$ic_key" > "$tmp/intranetapi.log" &
pids+=($!)
listening "$BRIBERIX_IC_PORT"

"$root/008_BrinoTor/serve-web-app.sh" "$here" "$http_port" "$fastcgi_port" &
pids+=($!)
echo "BribeRix: http://127.0.0.1:$http_port/api/v1/ (SQL Server stand-in on 127.0.0.1:$BRIBERIX_SQL_PORT, Elasticsearch stand-in on 127.0.0.1:$BRIBERIX_ES_PORT, IC API stand-in on 127.0.0.1:$BRIBERIX_IC_PORT)"
wait -n
