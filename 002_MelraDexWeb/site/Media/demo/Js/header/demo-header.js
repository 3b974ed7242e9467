// The demo site's header script (SiteSpecificHeaderScriptCombiner).
var melraDexHeader = { site: "demo" };
