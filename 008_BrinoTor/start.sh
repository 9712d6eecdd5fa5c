#!/usr/bin/env bash
# Starts BrinoTor on http://127.0.0.1:$BRINOTOR_HTTP_PORT/: the SQL Server stand-in (stubs/SqlServer) on a fresh database
# made by App_Data/schema.sql, then the web app (this folder) with fastcgi-mono-server4 behind nginx (serve-web-app.sh).
# Builds what is not built yet. Runs until it gets a signal (Ctrl-C, kill), then stops everything it started.
# Settings (environment): BRINOTOR_HTTP_PORT (8008), BRINOTOR_FASTCGI_PORT (9008), BRINOTOR_SQL_PORT (14338),
# BRINOTOR_DRIVE (the AppSetting 'Drive' folder; App_Data/Drive).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/.." && pwd)"
http_port="${BRINOTOR_HTTP_PORT:-8008}"
fastcgi_port="${BRINOTOR_FASTCGI_PORT:-9008}"
export BRINOTOR_SQL_PORT="${BRINOTOR_SQL_PORT:-14338}"
drive="${BRINOTOR_DRIVE:-$here/App_Data/Drive}"

sqlserver="$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll"
[ -f "$sqlserver" ] || dotnet build "$root/stubs/SqlServer/SqlServer.csproj"
[ -f "$here/bin/BrinoTor.dll" ] || dotnet build "$here/BrinoTor.csproj"

source "$here/background.sh"

# The code builds Windows paths under Drive (Drive + "\Graphics\Stories", "\Updates\updates.xml"). Here such a
# tail is one name with backslashes, so Drive ends in "/" and each of those names in the Drive folder is a link
# to the real folder (or file). The product updates list (App_Data/updates.xml) is put there if none is.
mkdir -p "$drive/Updates"
for sub in Graphics/Home Graphics/Custom Graphics/Stories Graphics/Stories/Videos; do
    mkdir -p "$drive/$sub"
    ln -sfn "$drive/$sub" "$drive/\\${sub//\//\\}"
done
[ -f "$drive/Updates/updates.xml" ] || cp "$here/App_Data/updates.xml" "$drive/Updates/updates.xml"
ln -sfn "$drive/Updates/updates.xml" "$drive/\\Updates\\updates.xml"
printf "UPDATE AppSetting SET Value = N'%s/' WHERE Name = N'Drive';\n" "${drive//\'/\'\'}" > "$tmp/drive.sql"
dotnet "$sqlserver" --port "$BRINOTOR_SQL_PORT" --db "$tmp/brinotor.db" "$here/App_Data/schema.sql" "$tmp/drive.sql" &
pids+=($!)
listening "$BRINOTOR_SQL_PORT"

"$here/serve-web-app.sh" "$here" "$http_port" "$fastcgi_port" &
pids+=($!)
echo "BrinoTor: http://127.0.0.1:$http_port/api/v1/ (SQL Server stand-in on 127.0.0.1:$BRINOTOR_SQL_PORT)"
wait -n
