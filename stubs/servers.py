#!/usr/bin/env python3
"""STAND-IN for the three servers SRAtransfer talks to, for local runs and tests only.

One small HTTP server on 127.0.0.1 (port from the command line):
- institute server: any other GET answers 200;
- transfer server: POST .../TELVIRIX_TRANSFER/TransferELMERA.do stores the uploaded .apx in the
  store folder and answers "SUCCESS\\r\\n" only when it is a zip whose .sig lines name=hex match
  the MD5 of the entries they name; otherwise a plain error text;
- build manager service: GET .../GetLatestBuild answers the build held in a JSON file, as an
  ApiResponse whose Data holds the Build (BuildManagerDAL.Entities).

Usage: servers.py PORT STORE_DIR BUILD_JSON
"""
import email.parser
import email.policy
import hashlib
import io
import json
import os
import sys
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


def check_apx(data):
    """Returns None when every .sig line matches its entry, else the error text."""
    try:
        archive = zipfile.ZipFile(io.BytesIO(data))
    except zipfile.BadZipFile:
        return "ERROR: the upload is not an apx archive"
    names = archive.namelist()
    sigs = [n for n in names if n.lower().endswith(".sig")]
    if not sigs:
        return "ERROR: the archive holds no signature"
    for line in archive.read(sigs[0]).decode("utf-8", "replace").splitlines():
        if "=" not in line:
            continue
        name, mac = line.strip().split("=", 1)
        if name not in names:
            return "ERROR: signed file missing: " + name
        if hashlib.md5(archive.read(name)).hexdigest() != mac.lower():
            return "ERROR: signature mismatch: " + name
    return None


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, text, kind="text/plain"):
        body = text.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        if self.path.rstrip("/").endswith("GetLatestBuild"):
            with open(self.server.build_file, encoding="utf-8") as f:
                build = json.load(f)
            self.answer(200, json.dumps({"Result": True, "Message": "", "Data": json.dumps(build)}), "application/json")
        else:
            self.answer(200, "OK")

    def do_POST(self):
        if not self.path.endswith("TELVIRIX_TRANSFER/TransferELMERA.do"):
            return self.answer(404, "ERROR: unknown address")
        length = int(self.headers.get("Content-Length", 0))
        raw = b"Content-Type: " + self.headers["Content-Type"].encode() + b"\r\n\r\n" + self.rfile.read(length)
        message = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(raw)
        upload = next((p for p in message.iter_parts() if p.get_filename()), None)
        if upload is None:
            return self.answer(200, "ERROR: no file uploaded")
        data = upload.get_payload(decode=True)
        error = check_apx(data)
        if error:
            return self.answer(200, error)
        with open(os.path.join(self.server.store, os.path.basename(upload.get_filename())), "wb") as f:
            f.write(data)
        self.answer(200, "SUCCESS\r\n")

    def log_message(self, *args):
        pass


def main():
    port, store, build_file = int(sys.argv[1]), sys.argv[2], sys.argv[3]
    os.makedirs(store, exist_ok=True)
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.store, server.build_file = store, build_file
    server.serve_forever()


if __name__ == "__main__":
    main()
