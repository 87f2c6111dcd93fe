<%@ Control Language="C#" Inherits="Lorvibex.Whs.YouTubeDownloader.AddIn.HelpBlock" %>
<h2>Help</h2>
<p>Enter the URL of a YouTube video and press Load formats. Pick the library to save the video in
and the format to download, then press Download. The video is queued, and its progress shows
under Downloads.</p>
