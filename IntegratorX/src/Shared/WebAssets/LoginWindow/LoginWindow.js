/* The login window's page. C# reaches it only through ws.sendFromCSharp(name, data):
   a field name with {action: "get"|"set", property, value}, or "load_branding" with
   {logo, bgColor, borderColor}. The page answers with the callbacks "login", "cancel" and
   "form_resize" ({height}: the height the window needs). */
(function () {
  'use strict';
  function field(name) { return document.querySelector('[data-field="' + name + '"]'); }

  function getValue(e) {
    if (e.type === 'checkbox') return e.checked;
    return e.value;
  }
  function setValue(name, e, value) {
    if (name === 'methods') {
      /* the items of the connection method box: [{key, text}] */
      var cur = e.value;
      e.textContent = '';
      (value || []).forEach(function (m) {
        var o = document.createElement('option');
        o.value = m.key; o.textContent = m.text;
        e.appendChild(o);
      });
      e.value = cur;
      return;
    }
    if (e.type === 'checkbox') e.checked = value === true || value === 'true';
    else e.value = value == null ? '' : value;
  }

  var handlers = {
    load_branding: function (b) {
      var logo = document.getElementById('logo'), header = document.getElementById('header');
      if (b.logo) logo.src = b.logo; else logo.removeAttribute('src');
      if (b.bgColor) header.style.backgroundColor = b.bgColor;
      if (b.borderColor) header.style.borderBottomColor = b.borderColor;
      return null;
    }
  };

  window.ws = {
    sendFromCSharp: function (name, data) {
      if (handlers[name]) return handlers[name](data || {});
      var e = field(name === 'methods' ? 'method' : name);
      if (!e) throw new Error('No field ' + name);
      var property = data.property || 'value';
      if (data.action === 'get') return property === 'value' ? getValue(e) : e[property];
      if (data.action === 'set') {
        if (property === 'value') setValue(name, e, data.value); else e[property] = data.value;
        return null;
      }
      throw new Error('Unknown action ' + data.action);
    }
  };

  var lastHeight = -1;
  function reportSize() {
    var h = Math.ceil(document.getElementById('window').getBoundingClientRect().height);
    if (h !== lastHeight) { lastHeight = h; callback('form_resize', { height: h }); }
  }

  document.addEventListener('DOMContentLoaded', function () {
    document.getElementById('login').addEventListener('click', function () { callback('login'); });
    document.getElementById('cancel').addEventListener('click', function () { callback('cancel'); });
    document.addEventListener('keydown', function (e) {
      if (e.key === 'Enter' && e.target.tagName === 'INPUT') callback('login');
    });
    /* after the window has its DOMContentLoaded (and so its callbacks) */
    setTimeout(function () {
      reportSize();
      new ResizeObserver(reportSize).observe(document.getElementById('window'));
    }, 0);
  });
})();
