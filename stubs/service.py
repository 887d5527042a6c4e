#!/usr/bin/env python3
"""Stand-in for the remote SOAP synchronisation service, which can't be had here.

Usage: service.py PORT DATA_FILE. It listens on 127.0.0.1 and answers the SOAP 1.1 calls of
src/ServSync (getWithStatut, setWithStatut). DATA_FILE holds the accounts it accepts
(Comptes/Compte login= password=) and its records (Synchronisation), and is saved after each
setWithStatut. An unknown login is answered with the fault INVALID_USER, a wrong password (it
arrives Base64-encoded) with INVALID_PASSWORD, a document it can't take with INVALID_XSD.
"""
import base64, hashlib, re, sys, threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

ENVELOPE = ('<SOAP-ENV:Envelope xmlns:SOAP-ENV="http://schemas.xmlsoap.org/soap/envelope/" '
            'xmlns:ns1="Drasalix"><SOAP-ENV:Body>{}</SOAP-ENV:Body></SOAP-ENV:Envelope>')
# element: (prefix of its fields, the fields that make its key)
RECORDS = {'Prescripteur': ('Pre', ['Pre1']), 'Organisme': ('Org', ['Org1']),
           'Complementaire': ('Com', ['Com1']), 'Patient': ('Pat', ['Pat1']),
           'AyantDroit': ('Aya', ['Aya1', 'Aya2', 'Aya3'])}


class Fault(Exception):
    def __init__(self, code, message):
        super().__init__(message)
        self.code = code


def local(tag):
    return tag.rsplit('}', 1)[-1]


def key(record):
    return [record.findtext(field) for field in RECORDS[record.tag][1]]


class Service:
    def __init__(self, path):
        self.path = path
        self.tree = ET.parse(path)
        self.lock = threading.Lock()

    def check_account(self, login, password):
        account = next((c for c in self.tree.getroot().iter('Compte') if c.get('login') == login), None)
        if account is None:
            raise Fault('INVALID_USER', 'Utilisateur inconnu')
        try:
            password = base64.b64decode(password).decode('utf-8')
        except ValueError:
            password = None
        if account.get('password') != password:
            raise Fault('INVALID_PASSWORD', 'Mot de passe invalide')

    def getWithStatut(self, body):
        xml = ET.tostring(self.tree.getroot().find('Synchronisation'), encoding='unicode')
        return xml + hashlib.sha1(xml.encode('utf-8')).hexdigest()

    def setWithStatut(self, body):
        text = body.findtext('xml') or ''
        xml, digest = text[:-40], text[-40:]
        if hashlib.sha1(xml.encode('utf-8')).hexdigest() != digest.lower():
            raise Fault('INVALID_XSD', 'Empreinte SHA-1 invalide')
        try:
            received = ET.fromstring(xml)
        except ET.ParseError as error:
            raise Fault('INVALID_XSD', 'XML invalide : %s' % error)
        for record in received:
            if record.tag not in RECORDS:
                raise Fault('INVALID_XSD', 'Element inconnu : %s' % record.tag)
            prefix, fields = RECORDS[record.tag]
            for field in record:
                if not re.fullmatch(prefix + '[0-9]{1,2}', field.tag):
                    raise Fault('INVALID_XSD', 'Champ inconnu : %s/%s' % (record.tag, field.tag))
            if not all(key(record)):
                raise Fault('INVALID_XSD', 'Clef absente : %s' % record.tag)
        records = self.tree.getroot().find('Synchronisation')
        for record in received:
            old = next((r for r in records if r.tag == record.tag and key(r) == key(record)), None)
            if old is None:
                records.append(record)
            else:
                records[list(records).index(old)] = record
        self.tree.write(self.path, encoding='utf-8', xml_declaration=True)
        return str(len(received))


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        request = ET.fromstring(self.rfile.read(int(self.headers['Content-Length'])))
        headers = {local(h.tag): h.text or '' for h in request.iter() if local(h.tag) in ('usermail', 'password')}
        body = next(e for e in request if local(e.tag) == 'Body')[0]
        operation = local(body.tag)
        try:
            if operation not in ('getWithStatut', 'setWithStatut'):
                raise Fault('Client', 'Opération inconnue : %s' % operation)
            with self.server.service.lock:
                self.server.service.check_account(headers.get('usermail'), headers.get('password'))
                result = getattr(self.server.service, operation)(body)
            self.answer(200, '<ns1:{0}Response><return>{1}</return></ns1:{0}Response>'.format(operation, escape(result)))
        except Fault as fault:
            self.answer(500, '<SOAP-ENV:Fault><faultcode>{}</faultcode><faultstring>{}</faultstring></SOAP-ENV:Fault>'
                        .format(fault.code, escape(str(fault))))

    def answer(self, status, content):
        data = ENVELOPE.format(content).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
    server.service = Service(sys.argv[2])
    server.serve_forever()
