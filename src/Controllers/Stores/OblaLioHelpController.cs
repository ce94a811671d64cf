/*
 * Serves the store-side help and app-download pages: a help view that can embed the help PDF, and
 * actions that send Android APK files from ~/Help under fixed download names. ViewPDFDetail builds
 * the PDF markup and hands it to the Help view through TempData across a redirect.
 */
using Allarel.Filters;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Allarel.Controllers.Stores
{
    public class OblaLioHelpController : Controller
    {
        public ActionResult Help()
        {
            return View();
        }

        [HttpPost]
        public ActionResult ViewPDFDetail()
        {
            var tagFormat = "<object data=\"{0}\" type=\"application/pdf\" width=\"1650px\" height=\"700px\">";
            tagFormat += "If you are unable to view file, you can download from <a href = \"{0}\">here</a>";
            tagFormat += " or download <a target = \"_blank\" href = \"http://get.adobe.com/reader/\">Adobe PDF Reader</a> to view the file.";
            tagFormat += "</object>";
            // TempData lasts through one following request, so the redirected Help view can read
            // Embed once; both {0} placeholders get the same resolved PDF URL.
            TempData["Embed"] = string.Format(tagFormat, Url.Content("~/Help/PDF/OblalioHelp.pdf"));
            return RedirectToAction("Help");
        }

        public ActionResult DownloadAppFiles()
        {
            return View();
        }
        /// <summary>
        /// The third argument sets the file name the browser saves, whatever the file is called on
        /// disk.
        /// </summary>
        public FileResult DownloadAdminApk()
        {
            string FileVirtualPath = "~/Help/boozmeretail.apk"; return File(Server.MapPath(FileVirtualPath), "application/vnd.android.package-archive", "OblaLioStoreApp.apk");
        }

        public FileResult DownloadDelBoyApk()
        {
            string FileVirtualPath = "~/Help/driverapp.apk"; return File(Server.MapPath(FileVirtualPath), "application/vnd.android.package-archive", "OblaLioDriverApp.apk");
        }

        /// <summary>
        /// Writes the file straight into the response with explicit type, disposition and length
        /// headers, then Response.End stops further processing of the request.
        /// </summary>
        public ActionResult DownloadAdminApk1()
        {
            var file = "Androidapk.apk";
            var fileVirtualPath = "~/Help/CustomerApk.apk";
            var fileToRead = new System.IO.FileInfo(Server.MapPath(fileVirtualPath));

            Response.ContentType = "application/octet-stream";
            Response.AddHeader("Content-Disposition", String.Format("attachment;filename=\"{0}\"", file));
            Response.AddHeader("Content-Length", fileToRead.Length.ToString());
            Response.WriteFile(fileVirtualPath);
            Response.End();
            return File(fileVirtualPath, "application/exe", file);
        }
    }
}
