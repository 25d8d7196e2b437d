// The helpers that LocalJsInterop (LocalJsHelpers.cs) calls, each given element ids; an id that names no element does nothing.
const byId = id => document.getElementById(id);

export const DFRL_helpers = {
    focusTo: id => byId(id)?.focus(),

    scrollToTop: id => DFRL_helpers.setScrollTop(id, 0),

    scrollWithSelection: (goDown, containerId, itemId) => {
        const container = byId(containerId), item = byId(itemId);
        if (!container || !item) return;
        const box = container.getBoundingClientRect(), itemBox = item.getBoundingClientRect();
        if (goDown && itemBox.bottom > box.bottom) container.scrollTop += itemBox.bottom - box.bottom;
        if (!goDown && itemBox.top < box.top) container.scrollTop -= box.top - itemBox.top;
    },

    getScrollTop: id => byId(id)?.scrollTop ?? 0,

    setScrollTop: (id, value) => {
        const element = byId(id);
        if (element) element.scrollTop = value;
    },

    getCarretPosition: id => byId(id)?.selectionStart ?? 0,

    setCarretPosition: (id, value) => byId(id)?.setSelectionRange(value, value)
};
