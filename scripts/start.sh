#!/bin/bash
# Builds everything and starts the database, the tracking gateway stand-in and the sites on 127.0.0.1.
set -e
cd "$(dirname "$0")/.."
dotnet build SolneLia.slnx -c Release -v q -nologo
# the chart library that the dashboard and the reports load as js/echarts.min.js, from npm
if [ ! -f Office/js/echarts.min.js ]; then
  npm install --prefix .run/npm --no-save --silent echarts@4.9.0
  mkdir -p Office/js && cp .run/npm/node_modules/echarts/dist/echarts.min.js Office/js/
fi
scripts/db.sh start
scripts/gateway.sh start
scripts/site.sh start Office 8090 9090
scripts/site.sh start Web 8091 9091
echo "Office site: http://127.0.0.1:8090/Login.aspx  (staff login admin / admin888)"
echo "Public web site: http://127.0.0.1:8091/"
