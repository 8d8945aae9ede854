"""Stand-in for the developer's ad schedule server, which can't be reached from here: a small HTTP
server on 127.0.0.1 that answers every GET, the game's schedule request among them (also when it
comes as a proxy request with the whole address), with the schedule file beside it.
Usage: python3 schedule_server.py PORT [SCHEDULE_FILE]"""
import http.server
import os
import sys

SCHEDULE = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "ad_schedule.xml")


class Schedule(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(SCHEDULE, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/xml")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


http.server.HTTPServer(("127.0.0.1", int(sys.argv[1])), Schedule).serve_forever()
