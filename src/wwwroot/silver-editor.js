// JavaScript called by the editor components (through ISilverJsHandler and IJSRuntime).
window.silverEditor = {
    copyToClipboard(text) {
        return navigator.clipboard.writeText(text);
    },

    // Turns the knob (a range input) by dragging up/down or by the mouse wheel.
    watchKnobRolling(id) {
        const knob = document.getElementById(id);
        if (!knob) return;
        const turn = steps => {
            const step = Number(knob.step) || 1;
            const min = knob.min === '' ? 0 : Number(knob.min);
            const max = knob.max === '' ? 100 : Number(knob.max);
            const value = Math.min(max, Math.max(min, Number(knob.value) + steps * step));
            if (value === Number(knob.value)) return;
            knob.value = value;
            knob.dispatchEvent(new Event('input', { bubbles: true }));
            knob.dispatchEvent(new Event('change', { bubbles: true }));
        };
        let lastY = null;
        knob.addEventListener('wheel', e => { e.preventDefault(); turn(e.deltaY < 0 ? 1 : -1); }, { passive: false });
        knob.addEventListener('pointerdown', e => { e.preventDefault(); lastY = e.clientY; knob.setPointerCapture(e.pointerId); });
        knob.addEventListener('pointermove', e => {
            if (lastY === null) return;
            const steps = Math.trunc((lastY - e.clientY) / 4);
            if (steps !== 0) { lastY -= steps * 4; turn(steps); }
        });
        knob.addEventListener('pointerup', () => lastY = null);
        knob.addEventListener('pointercancel', () => lastY = null);
    }
};

// Offers the suggestions ({ name, insertText }) in the Monaco editors of a dynamic variable type
// (STRING edits in the 'silverDynamicInput' language, the others in their own language).
window.fillSuggestion = function (suggestions, language) {
    const id = language === 'STRING' ? 'silverDynamicInput' : language.toLowerCase();
    if (!monaco.languages.getLanguages().some(l => l.id === id)) monaco.languages.register({ id });
    const providers = window.fillSuggestion.providers ??= {};
    providers[id]?.dispose();
    providers[id] = monaco.languages.registerCompletionItemProvider(id, {
        triggerCharacters: ['$'],
        provideCompletionItems: (model, position) => {
            const word = model.getWordUntilPosition(position);
            // A suggestion replaces the '$' too, as the textbox's do: some languages (JSON, CSS ...) count it in the word,
            // the others leave it just before.
            const line = model.getLineContent(position.lineNumber);
            const startColumn = !word.word.startsWith('$') && line[word.startColumn - 2] === '$' ? word.startColumn - 1 : word.startColumn;
            const prefix = line[startColumn - 1] === '$' ? '$' : '';
            const range = { startLineNumber: position.lineNumber, endLineNumber: position.lineNumber, startColumn, endColumn: word.endColumn };
            return {
                suggestions: suggestions.map(s => ({ label: s.name, filterText: prefix + s.name, kind: monaco.languages.CompletionItemKind.Variable, insertText: s.insertText, range }))
            };
        }
    });
};
