# Shared plumbing of the stand-ins for outside servers: an HTTP server on 127.0.0.1 that keeps
# every request it is sent (in memory and in <run dir>/stub-<name>.jsonl) and lists them at
# GET /__sent. Payment stand-ins decline until a test's own call, POST /__approve with body
# "true", switches them to approve ("false" switches back).
import json, os, sys, threading, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

def serve(name, handle):
    """handle(method, path, headers, body_text, state) -> (status, content_type, body_text)"""
    port, run_dir = int(sys.argv[1]), sys.argv[2]
    state = {"approve": False, "sent": [], "lock": threading.Lock()}
    log_path = os.path.join(run_dir, "stub-%s.jsonl" % name)

    class Handler(BaseHTTPRequestHandler):
        def log_message(self, *args):
            pass

        def answer(self, status, ctype, text):
            data = text.encode("utf-8")
            self.send_response(status)
            self.send_header("Content-Type", ctype)
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        def route(self, method):
            length = int(self.headers.get("Content-Length") or 0)
            body = self.rfile.read(length).decode("utf-8", "replace") if length else ""
            if self.path == "/__sent" and method == "GET":
                with state["lock"]:
                    return self.answer(200, "application/json", json.dumps(state["sent"]))
            if self.path == "/__approve" and method == "POST":
                state["approve"] = body.strip().lower() == "true"
                return self.answer(200, "application/json", json.dumps({"approve": state["approve"]}))
            record = {"method": method, "path": self.path, "body": body}
            with state["lock"]:
                state["sent"].append(record)
                with open(log_path, "a") as f:
                    f.write(json.dumps(record) + "\n")
            status, ctype, text = handle(method, self.path, self.headers, body, state)
            self.answer(status, ctype, text)

        def do_GET(self):
            self.route("GET")

        def do_POST(self):
            self.route("POST")

        def do_PUT(self):
            self.route("PUT")

    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()

def form(body):
    return {k: v[0] for k, v in urllib.parse.parse_qs(body, keep_blank_values=True).items()}

def next_id(state, prefix=""):
    with state["lock"]:
        state["seq"] = state.get("seq", 0) + 1
        return "%s%d%06d" % (prefix, os.getpid() % 1000, state["seq"])
