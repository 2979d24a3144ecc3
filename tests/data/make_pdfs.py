#!/usr/bin/env python3
"""Writes the small PDFs the tests open: sample.pdf (three pages of text, one sentence over two
lines, bookmarks, a tagged image with alt text, a form field), locked.pdf (the same, opened
with the password 'secret') and figures.pdf (two tagged images).
Run from anywhere: python3 tests/data/make_pdfs.py"""
import os, subprocess

HERE = os.path.dirname(os.path.abspath(__file__))

PAGES = [
    ["The quick brown fox jumps over the lazy dog.", "Reading aloud helps many readers.",
     "This is the third sentence."],
    ["Second page text.", "Find the word apple here.", "Another apple", "appears."],
    ["Third page.", "Fill in the form below.", "The end."],
]
PIXELS = "ff0000" * 4
IMAGE = ("<< /Type /XObject /Subtype /Image /Width 2 /Height 2 /ColorSpace /DeviceRGB "
         "/BitsPerComponent 8 /Filter /ASCIIHexDecode /Length %d >>\nstream\n%s>\nendstream"
         % (len(PIXELS) + 1, PIXELS))


def build():
    objs = {}
    # 1 catalog, 2 pages, 3 font, 4 outlines, 5 struct tree root, 6 figure element, 7 image,
    # 8 form field, 9 parent tree; pages from 10, contents from 20, outline items from 30, 40 the
    # figure element under the document element 6
    page_ids = [10 + i for i in range(len(PAGES))]
    content_ids = [20 + i for i in range(len(PAGES))]
    outline_ids = [30 + i for i in range(len(PAGES))]
    objs[1] = ("<< /Type /Catalog /Pages 2 0 R /Outlines 4 0 R /PageMode /UseOutlines "
               "/StructTreeRoot 5 0 R /MarkInfo << /Marked true >> /AcroForm << /Fields [8 0 R] "
               "/DA (/Helv 12 Tf 0 g) /DR << /Font << /Helv 3 0 R >> >> >> >>")
    objs[2] = "<< /Type /Pages /Kids [%s] /Count %d >>" % (
        " ".join("%d 0 R" % p for p in page_ids), len(PAGES))
    objs[3] = "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"
    objs[4] = "<< /Type /Outlines /First %d 0 R /Last %d 0 R /Count %d >>" % (
        outline_ids[0], outline_ids[-1], len(PAGES))
    objs[5] = "<< /Type /StructTreeRoot /K [6 0 R] /ParentTree 9 0 R /ParentTreeNextKey 1 >>"
    objs[6] = "<< /Type /StructElem /S /Document /P 5 0 R /K [40 0 R] >>"
    objs[40] = ("<< /Type /StructElem /S /Figure /P 6 0 R /Pg %d 0 R /K [0] /Alt (A red square) >>"
                % page_ids[0])
    objs[9] = "<< /Nums [0 [40 0 R]] >>"
    objs[7] = IMAGE
    objs[8] = ("<< /FT /Tx /T (Name) /V () /DA (/Helv 12 Tf 0 g) /Type /Annot /Subtype /Widget "
               "/Rect [72 560 300 584] /P %d 0 R /F 4 /MK << /BG [1 1 0.8] /BC [0 0 0] >> >>"
               % page_ids[2])
    for i, lines in enumerate(PAGES):
        parts = []
        if i == 0:
            parts.append("/Figure << /MCID 0 >> BDC q 60 0 0 60 72 560 cm /Im1 Do Q EMC")
        y = 720
        for line in lines:
            parts.append("BT /F1 14 Tf 72 %d Td (%s) Tj ET" % (y, line))
            y -= 30
        stream = "\n".join(parts)
        objs[content_ids[i]] = "<< /Length %d >>\nstream\n%s\nendstream" % (len(stream), stream)
        extra = " /StructParents 0" if i == 0 else ""
        annots = " /Annots [8 0 R]" if i == 2 else ""
        objs[page_ids[i]] = ("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents %d 0 R "
                             "/Resources << /Font << /F1 3 0 R >> /XObject << /Im1 7 0 R >> >>%s%s >>"
                             % (content_ids[i], extra, annots))
        prev = " /Prev %d 0 R" % outline_ids[i - 1] if i > 0 else ""
        nxt = " /Next %d 0 R" % outline_ids[i + 1] if i < len(PAGES) - 1 else ""
        objs[outline_ids[i]] = ("<< /Title (Page %d) /Parent 4 0 R /Dest [%d 0 R /Fit]%s%s >>"
                                % (i + 1, page_ids[i], prev, nxt))
    return write(objs)


def figures():
    """One page with two tagged images whose marked-content ids are not their places in the
    structure tree; the second image's first marked content has no id."""
    objs = {1: "<< /Type /Catalog /Pages 2 0 R /StructTreeRoot 5 0 R /MarkInfo << /Marked true >> >>",
            2: "<< /Type /Pages /Kids [10 0 R] /Count 1 >>",
            5: "<< /Type /StructTreeRoot /K [6 0 R] /ParentTree 9 0 R /ParentTreeNextKey 1 >>",
            6: "<< /Type /StructElem /S /Document /P 5 0 R /K [41 0 R 40 0 R] >>",
            40: "<< /Type /StructElem /S /Figure /P 6 0 R /Pg 10 0 R /K [0] /Alt (A blue square) >>",
            41: "<< /Type /StructElem /S /Figure /P 6 0 R /Pg 10 0 R /K [1] /Alt (A red square) >>",
            9: "<< /Nums [0 [40 0 R 41 0 R]] >>"}
    objs[7] = IMAGE
    stream = ("/Figure << /MCID 1 >> BDC q 60 0 0 60 72 560 cm /Im1 Do Q EMC\n"
              "/Span BMC /Figure << /MCID 0 >> BDC q 60 0 0 60 272 560 cm /Im1 Do Q EMC EMC")
    objs[20] = "<< /Length %d >>\nstream\n%s\nendstream" % (len(stream), stream)
    objs[10] = ("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 20 0 R "
                "/Resources << /XObject << /Im1 7 0 R >> >> /StructParents 0 >>")
    return write(objs)


def write(objs):
    out = bytearray(b"%PDF-1.7\n")
    offsets = {}
    for num in sorted(objs):
        offsets[num] = len(out)
        out += b"%d 0 obj\n%s\nendobj\n" % (num, objs[num].encode("latin-1"))
    size = max(objs) + 1
    xref = len(out)
    out += b"xref\n0 %d\n0000000000 65535 f \n" % size
    for num in range(1, size):
        if num in offsets:
            out += b"%010d 00000 n \n" % offsets[num]
        else:
            out += b"0000000000 65535 f \n"
    out += b"trailer\n<< /Size %d /Root 1 0 R >>\nstartxref\n%d\n%%%%EOF\n" % (size, xref)
    return bytes(out)


if __name__ == "__main__":
    sample = os.path.join(HERE, "sample.pdf")
    with open(sample, "wb") as f:
        f.write(build())
    with open(os.path.join(HERE, "figures.pdf"), "wb") as f:
        f.write(figures())
    subprocess.run(["qpdf", "--encrypt", "secret", "owner", "256", "--", sample,
                    os.path.join(HERE, "locked.pdf")], check=True)
