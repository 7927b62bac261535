#!/usr/bin/env bash
# The Mirage hub stand-in's https certificate: made once (self-signed for localhost, hub.crt and hub.key beside
# this script, kept out of git) and trusted by Mono for this user, as the Mirage add-in's bridge (001, under
# Mono) reaches the hub over https only. Mono checks the name: the hub is reached as https://localhost:<port>.
set -euo pipefail
cd "$(dirname "$0")"
[ -f hub.crt ] && [ -f hub.key ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
  -addext subjectAltName=DNS:localhost -keyout hub.key -out hub.crt 2>/dev/null
cert-sync --quiet --user hub.crt
