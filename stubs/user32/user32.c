/* Stand-in for the user32.dll entry point GetScrollInfo, which Mono lacks. It answers from the scroll bar that
   Mono's WinForms keeps for a text box (TextBoxBase's vscroll or hscroll): Min, Max, Page and Pos (TrackPos the
   same) come from the bar's Minimum, Maximum, LargeChange and Value. A handle that names no text box fails as
   the real call does: it returns FALSE and leaves the SCROLLINFO as it was passed. Built against Mono's headers
   only, because the runtime that it calls is the mono executable that runs the program. */
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>

typedef struct { unsigned int size, mask; int min, max; unsigned int page; int pos, trackPos; } SCROLLINFO;

static int Property(MonoClass *class, MonoObject *object, const char *name)
{
    return *(int *)mono_object_unbox(mono_property_get_value(mono_class_get_property_from_name(class, name), object, NULL, NULL));
}

int GetScrollInfo(void *hwnd, int bar, SCROLLINFO *scrollInfo)
{
    MonoAssemblyName *name = mono_assembly_name_new("System.Windows.Forms");
    MonoAssembly *assembly = mono_assembly_loaded(name);
    mono_assembly_name_free(name);
    if (assembly == NULL) return 0;
    MonoImage *image = mono_assembly_get_image(assembly);
    MonoClass *control = mono_class_from_name(image, "System.Windows.Forms", "Control");
    MonoClass *textBox = mono_class_from_name(image, "System.Windows.Forms", "TextBoxBase");
    MonoClass *scrollBar = mono_class_from_name(image, "System.Windows.Forms", "ScrollBar");
    void *arguments[] = { &hwnd };
    MonoObject *box = mono_runtime_invoke(mono_class_get_method_from_name(control, "FromHandle", 1), NULL, arguments, NULL);
    if (box == NULL || !mono_object_isinst(box, textBox)) return 0;
    MonoObject *scroll = NULL;
    mono_field_get_value(box, mono_class_get_field_from_name(textBox, bar == 1 ? "vscroll" : "hscroll"), &scroll);
    if (scroll == NULL) return 0;
    scrollInfo->min = Property(scrollBar, scroll, "Minimum");
    scrollInfo->max = Property(scrollBar, scroll, "Maximum");
    scrollInfo->page = Property(scrollBar, scroll, "LargeChange");
    scrollInfo->pos = scrollInfo->trackPos = Property(scrollBar, scroll, "Value");
    return 1;
}
