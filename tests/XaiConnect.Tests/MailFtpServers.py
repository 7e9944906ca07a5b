# Local servers for MailFtpTests (run with Debian's /usr/bin/python3, which has aiosmtpd and pyftpdlib).
#   smtp ROOT            : SMTP on 127.0.0.1; each mail is decoded by Python's email package and written to ROOT
#                          (rcpt.txt, subject.txt, body.txt, att/<file name>).
#   ftp ROOT USER PASS   : FTP on 127.0.0.1 with one user whose home is ROOT.
# Binds a free port, prints it on the first line, and stops when stdin closes.
import asyncio, email, email.policy, os, sys, threading

threading.Thread(target=lambda: (sys.stdin.read(), os._exit(0)), daemon=True).start()
root = sys.argv[2]

if sys.argv[1] == "smtp":
    from aiosmtpd.smtp import SMTP

    class Handler:
        async def handle_DATA(self, server, session, envelope):
            msg = email.message_from_bytes(envelope.content, policy=email.policy.default)
            def write(name, text):
                with open(os.path.join(root, name), "w", encoding="utf-8") as f:
                    f.write(text)
            write("rcpt.txt", "\n".join(envelope.rcpt_tos))
            write("subject.txt", str(msg["Subject"]))
            os.makedirs(os.path.join(root, "att"), exist_ok=True)
            for part in msg.walk():
                if part.get_filename():
                    with open(os.path.join(root, "att", part.get_filename()), "wb") as f:
                        f.write(part.get_payload(decode=True))
                elif part.get_content_type() == "text/plain":
                    write("body.txt", part.get_content())
            return "250 OK"

    loop = asyncio.new_event_loop()
    server = loop.run_until_complete(loop.create_server(lambda: SMTP(Handler()), "127.0.0.1", 0))
    print(server.sockets[0].getsockname()[1], flush=True)
    loop.run_forever()
else:
    from pyftpdlib.authorizers import DummyAuthorizer
    from pyftpdlib.handlers import FTPHandler
    from pyftpdlib.servers import FTPServer

    authorizer = DummyAuthorizer()
    authorizer.add_user(sys.argv[3], sys.argv[4], root, perm="elradfmw")
    FTPHandler.authorizer = authorizer
    FTPHandler.auth_failed_timeout = 0.1
    server = FTPServer(("127.0.0.1", 0), FTPHandler)
    print(server.address[1], flush=True)
    server.serve_forever()
