# Stand-in for the bot server, which can't be had here: listens on 127.0.0.1 at the port given as
# its argument and answers each POST with 200 and {"received": <the body it was sent>}.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers['Content-Length']))
        reply = b'{"received": ' + body + b'}'
        self.send_response(200)
        self.send_header('Content-Length', str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)


server = HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
print('listening on port', server.server_port, flush=True)
server.serve_forever()
