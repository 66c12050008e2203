// Stand-ins, on this machine, for Back4App and for Gmail's SMTP:
// - the real parse-server on PostgreSQL, mounted at / as on Back4App, files kept in ./files;
//   any X-Parse-Application-Id is served by its one app, as Back4App serves many apps at one address;
// - an SMTP server (smtp-server) with STARTTLS on a self-signed localhost certificate, any login
//   accepted, each message saved as a file in MAIL_DIR.
// Settings (stubs/with-servers sets them): DATABASE_URI, PARSE_PORT, SMTP_PORT, MAIL_DIR, TLS_KEY, TLS_CERT.
const fs = require('fs');
const path = require('path');
const express = require('express');
const { ParseServer } = require('parse-server');
const FSFilesAdapter = require('@parse/fs-files-adapter');
const { SMTPServer } = require('smtp-server');

const appId = 'congreso';
const parsePort = Number(process.env.PARSE_PORT);

async function iniciarParse() {
  const parse = new ParseServer({
    databaseURI: process.env.DATABASE_URI,
    appId,
    masterKey: 'clave-maestra-local',
    serverURL: `http://127.0.0.1:${parsePort}`,
    filesAdapter: new FSFilesAdapter(),
    fileUpload: { enableForPublic: true, enableForAnonymousUser: true },
    allowClientClassCreation: true,
    logsFolder: null,
    logLevel: 'error',
  });
  await parse.start();
  const app = express();
  app.use((req, res, next) => {
    if (req.headers['x-parse-application-id']) req.headers['x-parse-application-id'] = appId;
    next();
  });
  app.use('/', parse.app);
  app.listen(parsePort, '127.0.0.1', () => console.log(`parse-server en http://127.0.0.1:${parsePort}/`));
}

function iniciarSmtp() {
  let numero = 0;
  const smtp = new SMTPServer({
    key: fs.readFileSync(process.env.TLS_KEY),
    cert: fs.readFileSync(process.env.TLS_CERT),
    authOptional: true,
    onAuth(auth, session, callback) {
      callback(null, { user: auth.username });
    },
    onData(stream, session, callback) {
      const partes = [];
      stream.on('data', (parte) => partes.push(parte));
      stream.on('end', () => {
        const archivo = path.join(process.env.MAIL_DIR, `${Date.now()}-${++numero}.eml`);
        fs.writeFileSync(archivo, Buffer.concat(partes));
        console.log(`correo de ${session.envelope.mailFrom.address} a ${session.envelope.rcptTo.map((r) => r.address).join(', ')} guardado en ${archivo}`);
        callback();
      });
    },
  });
  smtp.listen(Number(process.env.SMTP_PORT), '127.0.0.1', () => console.log(`SMTP en 127.0.0.1:${process.env.SMTP_PORT}`));
}

iniciarSmtp();
iniciarParse().catch((e) => {
  console.error(e);
  process.exit(1);
});
