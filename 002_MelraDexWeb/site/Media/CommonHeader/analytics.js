// Header script of every site (AllSitesCommonScriptLoader).
var melraDexAnalytics = { enabled: false };
