// Hover support for the menu adapter's markup (div#id > ul.menu > li > ul ...) in browsers whose
// CSS :hover works on links only: each li gets the "hover" class while the pointer is over it,
// so the style sheet can open the child list with "li.hover ul" as well as "li:hover ul".
function MakeHoverMenu(menuId) {
    var menu = document.getElementById(menuId);
    if (!menu) {
        return;
    }

    var items = menu.getElementsByTagName("li");
    for (var i = 0; i < items.length; i++) {
        items[i].onmouseover = function () {
            MenuAdapterAddClass(this, "hover");
        };
        items[i].onmouseout = function () {
            MenuAdapterRemoveClass(this, "hover");
        };
    }
}

function MenuAdapterAddClass(element, className) {
    if ((" " + element.className + " ").indexOf(" " + className + " ") < 0) {
        element.className = element.className ? element.className + " " + className : className;
    }
}

function MenuAdapterRemoveClass(element, className) {
    var classes = element.className.split(" ");
    var kept = [];
    for (var i = 0; i < classes.length; i++) {
        if (classes[i] !== "" && classes[i] !== className) {
            kept.push(classes[i]);
        }
    }
    element.className = kept.join(" ");
}
