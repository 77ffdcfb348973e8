#!/usr/bin/env python3
# Stand-in for one mining machine (Simba, B2T or Pumbaa): not the real device firmware.
# It answers what GarleTra asks of a miner, from its own state: the web CGI pages on port 80
# (HTTP Digest MD5 qop=auth, Basic also taken), the cgminer API on port 4028 (one JSON command
# per connection) and, on SIGUSR1, an IP Report ("address,mac" by UDP to 127.0.0.1:14235).
# Its state is written to <dir>/state.json after every change; an uploaded firmware file is
# kept as received in <dir>/firmware.
#   python3 stubs/miner.py --ip 127.0.0.2 --type Simba [--user root --password root] [--dir DIR]
#                          [--compile-time "Jun  9 2020 10:11:12"] [--chains N (hash boards found)]
import argparse, base64, hashlib, io, json, os, re, signal, socket, socketserver, tarfile
import threading, time, urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

REALM = "antMiner Configuration"
UPLOADS = {"Simba": ("upgrade.cgi", "upgrade_clear.cgi"), "B2T": ("upload_fw.cgi",), "Pumbaa": ("upload_firmware.cgi",)}
APPLY = {"B2T": ("upgrade2.cgi", "upgrade_clear2.cgi"), "Pumbaa": ("update_ota.cgi", "update_ota_clear.cgi")}
CHAINS = {"Simba": 3, "B2T": 3, "Pumbaa": 4}
GHS = {"Simba": 14000.0, "B2T": 30000.0, "Pumbaa": 9500.0}


def default_conf():
    return {"pools": [{"url": "stratum+tcp://pool.example:3333", "user": "worker%d" % i, "pass": "x"} for i in (1, 2, 3)],
            "apilisten": True, "apiallow": "W:0/0", "debug": False, "BCdebug_lvl": "3", "BCauto_fan": "1",
            "BCtemp_target": "70", "BCfan_limit": "35", "BCmining": "0", "BCauto_tuning": "1", "BCFreq": "550",
            "BCVoltCeil": "0.5", "BCVoltFloor": "0.417", "BCplug": "0"}


class Miner:
    def __init__(self, args):
        self.ip, self.type, self.user, self.password = args.ip, args.type, args.user, args.password
        self.compiletime = args.compile_time
        self.chains = CHAINS[self.type] if args.chains is None else args.chains
        self.dir = args.dir or "miner-" + args.ip
        os.makedirs(self.dir, exist_ok=True)
        self.mac = args.mac or "02:00:" + ":".join("%02x" % int(b) for b in args.ip.split("."))
        self.conf = default_conf()
        self.net = {"nettype": "Static", "ipaddress": self.ip, "netmask": "255.0.0.0", "gateway": "127.0.0.1",
                    "dnsservers": "127.0.0.1", "hostname": self.type}
        self.mining, self.power, self.exitstatus = True, "on", ""
        self.led = {"cmd": "Stop", "type": "", "cycle": ""}
        self.firmware = None
        self.started = time.time()
        self.log = []
        self.servers = []
        self.lock = threading.Lock()

    def write_state(self):
        state = {k: getattr(self, k) for k in ("ip", "type", "mac", "password", "conf", "net", "mining", "power",
                                               "exitstatus", "led", "firmware")}
        with open(os.path.join(self.dir, "state.json.tmp"), "w") as f:
            json.dump(state, f, indent=1)
        os.replace(os.path.join(self.dir, "state.json.tmp"), os.path.join(self.dir, "state.json"))

    def note(self, text):
        self.log.append(time.strftime("%Y-%m-%d %H:%M:%S ") + text)

    # ---- servers: web on 80, cgminer API on 4028 (the API only while mining)
    def start(self):
        with self.lock:
            web = ThreadingHTTPServer((self.ip, 80), make_handler(self))
            self.servers = [web]
            if self.mining:
                self.servers.append(ApiServer((self.ip, 4028), self))
            for s in self.servers:
                threading.Thread(target=s.serve_forever, daemon=True).start()
        self.write_state()

    def stop(self, only_api=False):
        with self.lock:
            keep = [s for s in self.servers if only_api and not isinstance(s, ApiServer)]
            for s in self.servers:
                if s not in keep:
                    s.shutdown()
                    s.server_close()
            self.servers = keep

    def later(self, fn, *a):
        threading.Timer(0.5, fn, a).start()

    def reboot(self):
        self.stop()
        time.sleep(3)
        self.mining, self.exitstatus, self.started = True, "", time.time()
        self.note("rebooted")
        self.start()

    def poweroff(self):
        self.power = "off"
        self.write_state()
        self.stop()
        os._exit(0)

    def move(self, newip):
        self.stop()
        self.ip = self.net["ipaddress"] = newip
        self.write_state()
        self.start()

    def ip_report(self, *_):
        s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
        s.bind((self.ip, 0))
        s.sendto(("%s,%s" % (self.ip, self.mac)).encode(), ("127.0.0.1", 14235))
        s.close()

    # ---- cgminer API replies
    def status(self, msg):
        return [{"STATUS": "S", "When": int(time.time()), "Code": 70, "Msg": msg, "Description": "cgminer 4.11.1-" + self.type.lower()}]

    def api(self, cmd):
        n, ghs, up = self.chains, GHS[self.type], int(time.time() - self.started)
        if cmd == "stats":
            return {"STATUS": self.status("CGMiner stats"), "id": 1, "STATS": [
                {"BMMiner": "4.11.1", "Miner": "1.0", "CompileTime": self.compiletime, "Type": self.type.upper(),
                 "STATS": 0, "ID": "BC%d" % c, "Elapsed": up, "chain_id": c, "asic_cnt": 60, "freq": int(self.conf["BCFreq"]),
                 "hash_rt": ghs / n, "hash_actual_avg_target": ghs / n, "hash_expected_avg_target": ghs / n,
                 "hash_actual_avg_rt": ghs / n, "hw": c, "temp_pcb": 50 + c, "temp_chip": "%d" % (65 + c),
                 "barcode": "%s-BRD%d" % (self.type.upper(), c), "asic_status": "oooo", "fan1": 4200, "fan2": 4300}
                for c in range(n)]}
        if cmd == "pools":
            return {"STATUS": self.status("%d Pool(s)" % len(self.conf["pools"])), "id": 1, "POOLS": [
                {"POOL": i, "URL": p["url"], "Status": "Alive", "User": p["user"], "Priority": i}
                for i, p in enumerate(self.conf["pools"]) if p["url"]]}
        if cmd == "summary":
            return {"STATUS": self.status("Summary"), "id": 1, "SUMMARY": [
                {"Elapsed": up, "GHS 5s": ghs * 1.01, "GHS av": ghs, "Accepted": up // 10, "Rejected": 0, "Hardware Errors": n}]}
        if cmd == "info":
            return {"STATUS": self.status("Info"), "id": 1, "STATS": [
                {"Chain ID": c, "Num chips": 60, "Num macros": 240, "Num active chips": 60, "Num active macros": 240 - c,
                 "Temp max(C)": 75 + c, "Temp min(C)": 60 + c, "Temp avg(C)": 68 + c, "Fan mode": "auto" if self.conf["BCauto_fan"] == "1" else "manual",
                 "Fan duty(%)": 40, "PLL(MHz)": int(self.conf["BCFreq"]), "Core Volt(V)": float(self.conf["BCVoltCeil"]),
                 "Curr State": "Mining", "Prev State": "Init",
                 "Error Code String": "None" if c < n - 1 else "0x21",
                 "ID Error Chip": "None" if c < n - 1 else "idx 7 gid 2"} for c in range(n)]}
        return {"STATUS": [{"STATUS": "E", "When": int(time.time()), "Code": 14, "Msg": "Invalid command", "Description": ""}], "id": 1}


class ApiServer(socketserver.ThreadingTCPServer):
    daemon_threads = allow_reuse_address = True

    def __init__(self, addr, miner):
        self.miner = miner
        super().__init__(addr, ApiHandler)


class ApiHandler(socketserver.BaseRequestHandler):
    def handle(self):
        data = b""
        self.request.settimeout(5)
        while True:
            try:
                chunk = self.request.recv(4096)
            except socket.timeout:
                return
            if not chunk:
                return
            data += chunk
            try:
                cmd = json.loads(data.decode())["command"]
                break
            except ValueError:
                continue
        self.request.sendall(json.dumps(self.server.miner.api(cmd)).encode())


def make_handler(m):
    class Handler(BaseHTTPRequestHandler):
        def log_message(self, *a):
            pass

        def authorized(self, method):
            auth = self.headers.get("Authorization", "")
            if auth.startswith("Basic "):
                return base64.b64decode(auth[6:]).decode() == m.user + ":" + m.password
            if auth.startswith("Digest "):
                f = dict(re.findall(r'(\w+)="?([^",]*)"?', auth[7:]))
                ha1 = hashlib.md5(("%s:%s:%s" % (m.user, REALM, m.password)).encode()).hexdigest()
                ha2 = hashlib.md5(("%s:%s" % (method, f.get("uri", ""))).encode()).hexdigest()
                if f.get("qop"):
                    want = "%s:%s:%s:%s:%s:%s" % (ha1, f.get("nonce"), f.get("nc"), f.get("cnonce"), f.get("qop"), ha2)
                else:
                    want = "%s:%s:%s" % (ha1, f.get("nonce"), ha2)
                return f.get("username") == m.user and f.get("response") == hashlib.md5(want.encode()).hexdigest()
            return False

        def reply(self, code, body, ctype="text/plain"):
            body = body if isinstance(body, bytes) else body.encode()
            self.send_response(code)
            if code == 401:
                nonce = hashlib.md5(os.urandom(16)).hexdigest()
                self.send_header("WWW-Authenticate", 'Digest realm="%s", nonce="%s", qop="auth", algorithm=MD5' % (REALM, nonce))
            self.send_header("Content-Type", ctype)
            self.send_header("Content-Length", str(len(body)))
            self.send_header("Connection", "close")
            self.end_headers()
            self.wfile.write(body)

        def do_GET(self):
            self.serve("GET", b"")

        def do_POST(self):
            self.serve("POST", self.rfile.read(int(self.headers.get("Content-Length", 0))))

        def serve(self, method, body):
            url = urllib.parse.urlsplit(self.path)
            page = url.path.rsplit("/", 1)[-1]
            if not self.authorized(method):
                return self.reply(401, "Unauthorized")
            m.note("%s %s" % (method, url.path))
            q = {k: v[0] for k, v in urllib.parse.parse_qs(url.query).items()}
            if self.headers.get("Content-Type", "").startswith("application/x-www-form-urlencoded"):
                q.update({k: v[0] for k, v in urllib.parse.parse_qs(body.decode(), keep_blank_values=True).items()})
            fn = PAGES.get(page)
            if fn is None and page in UPLOADS[m.type]:
                fn = upload
            if fn is None and page in APPLY.get(m.type, ()):
                fn = apply_fw
            if fn is None:
                return self.reply(404, "Not Found")
            code, out = fn(m, page, q, body, self.headers)
            m.write_state()
            self.reply(code, out if isinstance(out, bytes) else (json.dumps(out) if isinstance(out, dict) else out))
    return Handler


def check_miner(m, page, q, body, h):
    return 200, {"minertype": m.type, "nettype": m.net["nettype"], "macaddr": m.mac,
                 "BCauto_tuning": m.conf["BCauto_tuning"], "BCmining": m.conf["BCmining"]}


def set_miner_conf(m, page, q, body, h):
    c = m.conf
    c["pools"] = [{"url": q.get("_ant_pool%durl" % i, ""), "user": q.get("_ant_pool%duser" % i, ""),
                   "pass": q.get("_ant_pool%dpw" % i, "")} for i in (1, 2, 3)]
    c["debug"] = q.get("_ant_debug") == "true"
    for key, field in (("BCdebug_lvl", "_ant_debug_lvl"), ("BCauto_fan", "_ant_auto_fan_sw"), ("BCtemp_target", "_ant_avg_temp_target"),
                       ("BCfan_limit", "_ant_fan_speed_min_limit"), ("BCmining", "_ant_mm"), ("BCauto_tuning", "_ant_auto_tuning"),
                       ("BCFreq", "_ant_freq"), ("BCVoltCeil", "_ant_volt_ceil"), ("BCVoltFloor", "_ant_volt_floor")):
        c[key] = q.get(field, c[key])
    return 200, "ok"


def kill_bmminer(m, page, q, body, h):
    m.mining, m.exitstatus = False, "bmminer stopped by kill_bmminer.cgi"
    m.later(m.stop, True)
    return 200, "ok"


def reboot(m, page, q, body, h):
    m.later(m.reboot)
    return 200, "ok"


def poweroff(m, page, q, body, h):
    m.later(m.poweroff)
    return 200, "ok"


def passwd(m, page, q, body, h):
    if q.get("current_pw") != m.password or not q.get("new_pw") or q.get("new_pw") != q.get("new_pw_ctrl"):
        return 200, "error"
    m.password = q["new_pw"]
    return 200, "ok"


def set_network_conf(m, page, q, body, h):
    m.net["nettype"] = q.get("_ant_conf_nettype", m.net["nettype"])
    m.net["hostname"] = q.get("_ant_conf_hostname", m.net["hostname"])
    if m.net["nettype"] == "Static":
        for key in ("netmask", "gateway", "dnsservers"):
            m.net[key] = q.get("_ant_conf_" + key, m.net[key])
        if q.get("_ant_conf_ipaddress", m.ip) != m.ip:
            m.later(m.move, q["_ant_conf_ipaddress"])
    return 200, "ok"


def led_blink(m, page, q, body, h):
    m.led = {"cmd": q.get("_ant_led_cmd", ""), "type": q.get("_ant_led_type", ""), "cycle": q.get("_ant_led_cycle", "")}
    return 200, "ok"


def dump_trace(m, page, q, body, h):
    data = "\n".join(m.log).encode() + b"\n"
    buf = io.BytesIO()
    with tarfile.open(fileobj=buf, mode="w") as tar:
        info = tarfile.TarInfo("miner.log")
        info.size, info.mtime = len(data), int(time.time())
        tar.addfile(info, io.BytesIO(data))
    m.trace = buf.getvalue()
    return 200, "ok"


def trace_tar(m, page, q, body, h):
    return (200, m.trace) if getattr(m, "trace", None) else (404, "Not Found")


def upload(m, page, q, body, h):
    boundary = re.search(r'boundary="?([^";]+)"?', h.get("Content-Type", ""))
    if not boundary:
        return 400, "no multipart"
    for part in body.split(b"--" + boundary.group(1).encode()):
        head, _, data = part.partition(b"\r\n\r\n")
        if b'name=datafile' in head.replace(b'"', b""):
            with open(os.path.join(m.dir, "firmware"), "wb") as f:
                f.write(data[:-2])
            m.firmware = {"page": page, "size": len(data) - 2, "applied": None}
            if m.type == "Simba":
                m.firmware["applied"] = "keep" if page == "upgrade.cgi" else "clear"
                if page == "upgrade_clear.cgi":
                    m.conf = default_conf()
            return 200, "ok"
    return 400, "no datafile"


def apply_fw(m, page, q, body, h):
    if not m.firmware:
        return 200, "no firmware"
    m.firmware["applied"] = "clear" if "clear" in page else "keep"
    if "clear" in page:
        m.conf = default_conf()
    m.later(m.reboot)
    return 200, "ok"


PAGES = {"check_miner.cgi": check_miner,
         "get_miner_conf.cgi": lambda m, *a: (200, m.conf),
         "set_miner_conf.cgi": set_miner_conf,
         "exitstatus.cgi": lambda m, *a: (200, m.exitstatus + "\n"),
         "kill_bmminer.cgi": kill_bmminer,
         "reboot.cgi": reboot,
         "poweroff.cgi": poweroff,
         "passwd.cgi": passwd,
         "get_network_info.cgi": lambda m, *a: (200, dict(m.net, macaddr=m.mac, netdevice="eth0")),
         "set_network_conf.cgi": set_network_conf,
         "led_blink.cgi": led_blink,
         "dump_miner_trace.cgi": dump_trace,
         "antminer_trace_log.tar": trace_tar,
         "preupgrade.cgi": lambda m, *a: (200, "ok")}


if __name__ == "__main__":
    p = argparse.ArgumentParser(description="stand-in mining machine")
    p.add_argument("--ip", required=True)
    p.add_argument("--type", choices=sorted(CHAINS), default="Simba")
    p.add_argument("--user", default="root")
    p.add_argument("--password", default="root")
    p.add_argument("--mac")
    p.add_argument("--dir")
    p.add_argument("--chains", type=int, help="hash boards found (default: the type's)")
    p.add_argument("--compile-time", default="Dec  1 2026 10:20:30", help="as the C compiler writes __DATE__ [__TIME__]")
    miner = Miner(p.parse_args())
    signal.signal(signal.SIGUSR1, miner.ip_report)
    miner.start()
    print("miner %s (%s) on %s" % (miner.type, miner.mac, miner.ip), flush=True)
    while True:
        time.sleep(3600)
