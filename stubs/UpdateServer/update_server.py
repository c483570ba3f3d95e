#!/usr/bin/env python3
# Stand-in for the version service that Flaresim's Help > Check For Updates asks
# (file_org_update.cs, updateCheck.GetOfficialVersionString): it answers every GET on
# localhost with the plain version string it was started with, e.g. "2026.1.120",
# which the program parses with generics.ParseVersion.
# Point the program at it with the UpdateVersionAddress setting in Flaresim.exe.config:
#   http://localhost:<port>/flaresimversion
# Usage: python3 update_server.py VERSION [PORT]   (PORT defaults to 8765)
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


def main():
    if len(sys.argv) < 2:
        sys.exit("usage: update_server.py VERSION [PORT]")
    version = sys.argv[1].encode("ascii")
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765

    class Handler(BaseHTTPRequestHandler):
        def do_GET(self):
            self.send_response(200)
            self.send_header("Content-Type", "text/plain")
            self.send_header("Content-Length", str(len(version)))
            self.end_headers()
            self.wfile.write(version)

        def log_message(self, fmt, *args):
            sys.stderr.write("update_server: " + (fmt % args) + "\n")

    server = HTTPServer(("127.0.0.1", port), Handler)
    print("update_server: answering %s on http://localhost:%d/" % (version.decode(), port), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
