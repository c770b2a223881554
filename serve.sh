#!/usr/bin/env bash
# Builds the library and serves a site in Mono's ASP.NET host (fastcgi-mono-server4) behind nginx,
# both on loopback, until Ctrl-C, with the geocoder/GeoNames stand-in (stubs/GeoServer.cs) on port+2000,
# where the site's <defaultProxy> setting points.  Usage: ./serve.sh [site folder] [port]   (default: examples/site 8080)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
site=$(cd "${1:-$here/examples/site}" && pwd)
port=${2:-8080}
fcgi=$((port + 1000))
geo=$((port + 2000))
run=$(mktemp -d)

dotnet build "$here/src/GMaps.csproj" -c Release -nologo -v q >&2
mkdir -p "$site/bin"
cp "$here/src/bin/Release/net48/GMaps.dll" "$site/bin/"
mcs -nologo -out:"$run/GeoServer.exe" -r:System.Web.dll "$here/stubs/GeoServer.cs" >&2

cat > "$run/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 64; }
http {
  access_log off;
  client_body_temp_path $run/body;
  fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy;
  uwsgi_temp_path $run/uwsgi;
  scgi_temp_path $run/scgi;
  server {
    listen 127.0.0.1:$port;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_index Default.aspx;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$fcgi;
    }
  }
}
CONF

export MONO_IOMAP=all
mono "$run/GeoServer.exe" $geo "$here/stubs/gazetteer.tsv" &
pids=$!
fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$fcgi /printlog=false >"$run/fastcgi.log" 2>&1 &
pids="$pids $!"
trap 'kill $pids 2>/dev/null; rm -rf "$run"' EXIT INT TERM
nginx -c "$run/nginx.conf" -p "$run" -g 'daemon off;' &
pids="$pids $!"
echo "serving $site at http://127.0.0.1:$port/" >&2
wait
