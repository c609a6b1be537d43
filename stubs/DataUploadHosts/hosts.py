# Stands in for the data-upload hosts AccountFramework asks (its DataUploadConfig), which are servers
# that can't be had: DATA_UPLOAD_CONFIG_URL (/signin/ctrol.php) answers "max|min|upload" sleep seconds,
# read from sleep-seconds.txt (or --answers FILE); DATA_UPLOAD_CHECK (/check) answers, per tag, the
# second stamp of that tag's previous check (0 the first time). Each request is appended to --log
# (default: data-upload-hosts.log in the temp folder) as "GET path?query". Prints its address, then serves.
# python3 hosts.py [--port 8124] [--answers FILE] [--log FILE]
import argparse, http.server, json, os, tempfile, time, urllib.parse

here = os.path.dirname(os.path.abspath(__file__))
args = argparse.ArgumentParser()
args.add_argument("--port", type=int, default=8124)
args.add_argument("--answers", default=os.path.join(here, "sleep-seconds.txt"))
args.add_argument("--log", default=os.path.join(tempfile.gettempdir(), "data-upload-hosts.log"))
args = args.parse_args()
checks = {}


class Hosts(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(args.log, "a") as log:
            log.write("GET " + self.path + "\n")
        url = urllib.parse.urlparse(self.path)
        if url.path.endswith("/ctrol.php"):
            with open(args.answers) as f:
                answer = [line.strip() for line in f if line.strip() and not line.startswith("#")][0]
        elif url.path.endswith("/check"):
            tag = urllib.parse.parse_qs(url.query).get("tag", [""])[0]
            answer = json.dumps({"Code": 0, "Msg": "", "Data": {"Time": checks.get(tag, 0)}})
            checks[tag] = int(time.time())
        else:
            return self.send_error(404)
        body = answer.encode()
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *a):
        pass


server = http.server.ThreadingHTTPServer(("127.0.0.1", args.port), Hosts)
print("http://127.0.0.1:%d" % server.server_address[1], flush=True)
server.serve_forever()
