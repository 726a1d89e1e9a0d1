#!/bin/bash
# Builds and runs every test: starts the tests' SFTP server, runs dotnet test under Xvfb and
# Mono with the user folders that Mono takes from XDG_DATA_HOME and XDG_CONFIG_HOME in a
# scratch folder, so no real settings are touched, then stops the server.
cd "$(dirname "$0")/.."
SCRATCH=$(mktemp -d)
bash tests/sftp-server.sh start || exit 1
MONO_IOMAP=all XDG_CONFIG_HOME="$SCRATCH/config" XDG_DATA_HOME="$SCRATCH/data" xvfb-run -a dotnet test SFTCOTPlugin.slnx
result=$?
bash tests/sftp-server.sh stop
rm -rf "$SCRATCH"
exit $result
