// The record pages' side of UC/GenericClientServerConnector: it fills the form from the record chosen in a
// GenericGrid list, and tells the page's ActionProcess what the toolbar asked (wdeUserAction) for which
// record (wdeRecordId). A page without the connector's fields is left alone.
(function () {
    // The id that the pages' save takes for a new record: no listed record has it.
    var NEW_RECORD_ID = -1;

    document.addEventListener('DOMContentLoaded', function () {
        var structField = document.getElementById('wdeRecordStruct');
        if (!structField) return;
        var form = structField.form;
        var action = document.getElementById('wdeUserAction');
        var recordId = document.getElementById('wdeRecordId');
        var result = document.getElementById('wdeUserActionResult');

        // The struct is an object literal, HTML-encoded once more than the browser undoes. Its string values
        // name the controls (and the record's keys); an object {subid, subvalue} under a key K stands for the
        // check boxes named K_<item[subid]>, ticked by item[subvalue].
        var decoder = document.createElement('textarea');
        decoder.innerHTML = structField.value;
        var struct = new Function('return ' + decoder.value)();

        function set(control, value) {
            if (!control) return;
            if (control.type === 'checkbox') control.checked = value === undefined ? control.defaultChecked : !!value;
            else if (control.type === 'select-one') {
                control.value = value;
                if (control.selectedIndex < 0) control.selectedIndex = 0;
            }
            else control.value = value == null ? '' : value;
        }

        function fill(record) {
            for (var key in struct) {
                var to = struct[key];
                if (typeof to === 'string') {
                    set(form.elements[to], record[to]);
                    continue;
                }
                var boxes = form.querySelectorAll('input[type="checkbox"][name^="' + key + '_"]');
                for (var i = 0; i < boxes.length; i++) boxes[i].checked = false;
                (record[key] || []).forEach(function (item) {
                    set(form.elements[key + '_' + item[to.subid]], !!item[to.subvalue]);
                });
            }
        }

        // A listed record: the hidden input in the th before its link's cell.
        function listed(link) {
            var cell = link.closest('td');
            var input = cell && cell.previousElementSibling && cell.previousElementSibling.querySelector('input[type="hidden"]');
            return input ? JSON.parse(input.value) : null;
        }

        // After a refused save the form shows the submitted data again; otherwise the record the server names
        // (the one just saved, or whose removal was refused) is chosen again.
        var submitted = result && result.value.charAt(0) === '{' ? JSON.parse(result.value).submitted_data : null;
        action.value = '';
        if (submitted) fill(submitted);
        else {
            var links = form.querySelectorAll('td a[href="#"]');
            for (var i = 0; i < links.length; i++) {
                var record = listed(links[i]);
                if (record && String(record.wdeRecordId) === recordId.value) fill(record);
            }
        }
        if (!/^-?\d+$/.test(recordId.value)) recordId.value = NEW_RECORD_ID;

        document.addEventListener('click', function (e) {
            var link = e.target.closest('a');
            if (!link) return;
            if (link.classList.contains('watGenericAdd')) {
                e.preventDefault();
                fill({});
                recordId.value = NEW_RECORD_ID;
            }
            else if (link.classList.contains('watGenericSave')) action.value = 'saving';
            else if (link.classList.contains('watGenericDelete')) {
                if (link.hasAttribute('message') && !confirm(link.getAttribute('message'))) e.preventDefault();
                else action.value = 'deleting';
            }
            else if (link.getAttribute('href') === '#') {
                var record = listed(link);
                if (!record) return;
                e.preventDefault();
                fill(record);
            }
        });
    });
})();
