#!/bin/bash
# Runs DataBridgeTask once in the AutomationContainer against the IC and Stats stand-ins (stubs/IntranetApi, stubs/StatsApi),
# with the sample task config (sample/config.json, ports 5081 and 5082) and an IC data file.
# Usage: 001_DataBridge/run-sample.sh [icDataFile] [outDir]
# outDir (default ${TMPDIR:-/tmp}/databridge-sample) gets the task log (databridge-yyyyMMdd.txt), the Stats stand-in's data
# (stats.json, kept between runs: a second run is an update run) and the stand-ins' own output.
set -e
cd "$(dirname "$0")/.."
data=$(realpath "${1:-001_DataBridge/sample/ic-data.json}")
out=${2:-${TMPDIR:-/tmp}/databridge-sample}
mkdir -p "$out"
for project in stubs/IntranetApi/IntranetApi.csproj stubs/StatsApi/StatsApi.csproj 001_DataBridge/DataBridge.csproj 006_TalvoTro/AutomationContainer/AutomationContainer.csproj; do
    dotnet build -nologo -v q "$project" > "$out/build.log" || { cat "$out/build.log"; exit 1; }
done
dotnet stubs/IntranetApi/bin/Debug/net10.0/IntranetApi.dll --urls http://127.0.0.1:5081 --data "$data" --clientname databridge --apikey sample-ic-key --Logging:LogLevel:Microsoft.AspNetCore=Warning > "$out/intranetapi.log" 2>&1 &
ic=$!
dotnet stubs/StatsApi/bin/Debug/net10.0/StatsApi.dll --urls http://127.0.0.1:5082 --data "$out/stats.json" --clientname _ic_stats --apikey 5b0d7c3e-2f4a-4c1e-9a51-7d2e8f6b1a90 --Logging:LogLevel:Microsoft.AspNetCore=Warning > "$out/statsapi.log" 2>&1 &
stats=$!
trap 'kill $ic $stats' EXIT
for port in 5081 5082; do
    until (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done
done
mono 006_TalvoTro/AutomationContainer/bin/Debug/net48/AutomationContainer.exe 001_DataBridge/bin/Debug/net48/MivoTor.DataBridgeTask.dll \
    MivoTor.AutomatedTask.DataBridgeTask 001_DataBridge/sample/config.json "$out" databridge Information
echo "Task log: $out/databridge-$(date +%Y%m%d).txt"
echo "Stats stand-in data: $out/stats.json"
