#!/usr/bin/python3
"""Local SMTP sink for runs and tests: accepts every mail on HOST:PORT and stores it in DIR
as NNNN.eml (as received) and NNNN.txt (To, Subject and the decoded text of each part).
Usage: /usr/bin/python3 tools/smtp_sink.py [--host 127.0.0.1] [--port 2525] [--dir .run/mail]
Uses Debian's python3-aiosmtpd."""
import argparse, asyncio, email, email.policy, os

from aiosmtpd.smtp import SMTP


class Store:
    def __init__(self, folder):
        self.folder = folder
        os.makedirs(folder, exist_ok=True)
        self.count = len([n for n in os.listdir(folder) if n.endswith(".eml")])

    async def handle_DATA(self, server, session, envelope):
        self.count += 1
        base = os.path.join(self.folder, "%04d" % self.count)
        msg = email.message_from_bytes(envelope.content, policy=email.policy.default)
        text = ["To: " + ", ".join(envelope.rcpt_tos), "Subject: " + str(msg.get("Subject", "")), ""]
        text += [part.get_content() for part in msg.walk() if part.get_content_maintype() == "text"]
        for ext, data in ((".eml", envelope.content), (".txt", "\n".join(text).encode("utf-8"))):
            with open(base + ext + ".tmp", "wb") as f:
                f.write(data)
            os.replace(base + ext + ".tmp", base + ext)
        return "250 OK"


def main():
    a = argparse.ArgumentParser(description="SMTP sink that stores each mail in a folder")
    a.add_argument("--host", default="127.0.0.1")
    a.add_argument("--port", type=int, default=2525)
    a.add_argument("--dir", default=".run/mail")
    args = a.parse_args()
    store = Store(args.dir)
    loop = asyncio.new_event_loop()
    server = loop.run_until_complete(loop.create_server(lambda: SMTP(store, enable_SMTPUTF8=True), args.host, args.port))
    print("smtp sink on %s:%d, mail in %s" % (args.host, args.port, os.path.abspath(args.dir)), flush=True)
    try:
        loop.run_forever()
    finally:
        server.close()


if __name__ == "__main__":
    main()
