#!/bin/bash
# Stops what scripts/start.sh started.
cd "$(dirname "$0")/.."
scripts/site.sh stop Office 8090 9090
scripts/site.sh stop Web 8091 9091
scripts/gateway.sh stop
scripts/db.sh stop
