"""SMTP server for the e-mail test: STARTTLS with a certificate made here, login with one account,
mail stored in a Maildir. Usage: smtp_server.py PORT FOLDER USER PASSWORD; prints "ready"."""
import os
import ssl
import subprocess
import sys
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

port, folder, user, password = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
cert, key = os.path.join(folder, "cert.pem"), os.path.join(folder, "key.pem")
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-keyout", key, "-out", cert,
                "-days", "1", "-subj", "/CN=127.0.0.1"], check=True, capture_output=True)
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
# Mono's TLS client needs these.
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT@SECLEVEL=0")
context.load_cert_chain(cert, key)


def authenticate(server, session, envelope, mechanism, auth_data):
    # handled=False lets the server answer a refused login with 535 itself.
    return AuthResult(success=auth_data.login.decode() == user and auth_data.password.decode() == password,
                      handled=False)


controller = Controller(Mailbox(os.path.join(folder, "Maildir")), hostname="127.0.0.1", port=port,
                        tls_context=context, require_starttls=True, authenticator=authenticate, auth_required=True)
controller.start()
print("ready", flush=True)
threading.Event().wait()
