// Footer script of every site (CommonFooterScriptCombiner).
var melraDexFooter = { loaded: true };
