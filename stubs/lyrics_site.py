# Stands in for the lyrics web site: /search?q=... and /song/<id> on 127.0.0.1, songs from songs/*.txt.
import html
import os
import re
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
SONGS = os.path.join(HERE, "songs")


def load(song_id):
    """A song file holds "Artist - Title" on its first line and the text below it."""
    with open(os.path.join(SONGS, song_id + ".txt"), encoding="utf-8") as f:
        name, _, text = f.read().partition("\n")
    return name, text.strip()


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        ids = sorted(f[:-4] for f in os.listdir(SONGS) if f.endswith(".txt"))
        if url.path == "/search":
            words = parse_qs(url.query).get("q", [""])[0].lower().split()
            links = "".join('<li><a class="song" href="/song/%s">%s</a></li>\n' % (song_id, html.escape(name))
                            for song_id, name in ((i, load(i)[0]) for i in ids)
                            if words and all(w in name.lower() for w in words))
            body = "<h1>Search results</h1>\n<ul>\n%s</ul>" % links
        elif url.path.startswith("/song/") and url.path[6:] in ids:
            name, text = load(url.path[6:])
            lines = "<br>\n".join(html.escape(line) for line in text.split("\n"))
            body = '<h1>%s</h1>\n<div class="lyrics">%s</div>' % (html.escape(name), lines)
        else:
            self.send_error(404)
            return
        data = ("<html><body>\n%s\n</body></html>\n" % body).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    with open(os.path.join(HERE, "..", "src", "App.config"), encoding="utf-8") as f:
        port = int(re.search(r'"LyricsSiteUrl" value="http://127\.0\.0\.1:(\d+)', f.read()).group(1))
    HTTPServer(("127.0.0.1", port), Site).serve_forever()
