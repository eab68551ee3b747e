#!/bin/bash
# Builds everything and starts the database and the sites on 127.0.0.1.
set -e
cd "$(dirname "$0")/.."
dotnet build SolneLia.slnx -c Release -v q -nologo
scripts/db.sh start
scripts/site.sh start Office 8090 9090
echo "Office site: http://127.0.0.1:8090/Login.aspx  (staff login admin / admin888)"
