namespace Patagames.Pdf.Net { }
