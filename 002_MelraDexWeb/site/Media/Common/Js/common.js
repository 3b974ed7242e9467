var melraDex = melraDex || {};
melraDex.siteLoaded = function () { return true; };
