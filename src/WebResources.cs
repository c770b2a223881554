using System.Web.UI;

// The utility scripts that GMapHelper.AddJavascriptFileResource points pages at.
[assembly: WebResource("GMaps.Classes.UtilityLibrary.JavascriptFiles.mapiconmaker_packed.js", "text/javascript")]
[assembly: WebResource("GMaps.Classes.UtilityLibrary.JavascriptFiles.dragzoom_packed.js", "text/javascript")]
[assembly: WebResource("GMaps.Classes.UtilityLibrary.JavascriptFiles.extmaptypecontrol_packed.js", "text/javascript")]
[assembly: WebResource("GMaps.Classes.UtilityLibrary.JavascriptFiles.labeledmarker_packed.js", "text/javascript")]
[assembly: WebResource("GMaps.Classes.UtilityLibrary.JavascriptFiles.markertracker_packed.js", "text/javascript")]
