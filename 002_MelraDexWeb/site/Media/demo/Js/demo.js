// The demo site's own script (CommonScriptCombiner, after Media/Common/Js).
melraDex.siteCode = "demo";
