/* Stand-in for Windows' user32 (the window manager), for the calls MELVOLIN.Controls makes:
 * GetComboBoxInfo, GetWindowDC, ReleaseDC, SendMessage and DefWindowProc. Under Mono each one is
 * handed on to Mono's own WinForms, reached through the embedding API that the mono executable
 * exports, and to libgdiplus, which draws on the control's X window. */
#include <stdint.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/class.h>
#include <mono/metadata/debug-helpers.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>

typedef struct { int Left, Top, Right, Bottom; } RECT;
typedef struct {
	int cbSize;
	RECT rcItem;
	RECT rcButton;
	intptr_t stateButton, hwndCombo, hwndEdit, hwndList;
} COMBOBOXINFO;
typedef struct { int X, Y, Width, Height; } MonoRectangle;

extern int GdipCreateFromXDrawable_linux(unsigned long drawable, void *display, void **graphics);
extern int GdipDeleteGraphics(void *graphics);

static MonoImage *Forms(void)
{
	return mono_image_loaded("System.Windows.Forms");
}

static MonoMethod *FindMethod(const char *name)
{
	MonoMethodDesc *desc = mono_method_desc_new(name, 1);
	MonoMethod *method = mono_method_desc_search_in_image(desc, Forms());
	mono_method_desc_free(desc);
	return method;
}

static intptr_t InvokeIntPtr(MonoMethod *method, void **args)
{
	MonoObject *ret = mono_runtime_invoke(method, NULL, args, NULL);
	return ret ? *(intptr_t *)mono_object_unbox(ret) : 0;
}

/* Mono's X11 driver keeps its connection to the display in XplatUIX11.DisplayHandle. */
static void *Display(void)
{
	MonoClass *driver = mono_class_from_name(Forms(), "System.Windows.Forms", "XplatUIX11");
	void *display = NULL;
	mono_field_static_get_value(mono_class_vtable(mono_domain_get(), driver),
		mono_class_get_field_from_name(driver, "DisplayHandle"), &display);
	return display;
}

static RECT ToRect(MonoRectangle r)
{
	RECT rect = { r.X, r.Y, r.X + r.Width, r.Y + r.Height };
	return rect;
}

/* The item and button rectangles are the ones Mono's ComboBox lays itself out with. */
int GetComboBoxInfo(intptr_t hwndCombo, COMBOBOXINFO *info)
{
	static MonoMethod *fromHandle;
	MonoClass *combo = mono_class_from_name(Forms(), "System.Windows.Forms", "ComboBox");
	MonoRectangle area;
	MonoObject *control;
	void *args[1] = { &hwndCombo };

	if (!fromHandle)
		fromHandle = FindMethod("System.Windows.Forms.Control:FromHandle(intptr)");
	control = mono_runtime_invoke(fromHandle, NULL, args, NULL);
	if (!control || !mono_object_isinst(control, combo))
		return 0;

	mono_field_get_value(control, mono_class_get_field_from_name(combo, "text_area"), &area);
	info->rcItem = ToRect(area);
	mono_field_get_value(control, mono_class_get_field_from_name(combo, "button_area"), &area);
	info->rcButton = ToRect(area);
	info->hwndCombo = hwndCombo;
	return 1;
}

static MonoClass *HwndClass(void)
{
	return mono_class_from_name(Forms(), "System.Windows.Forms", "Hwnd");
}

/* Mono's record of a window: its X windows and what it still has to paint. */
static MonoObject *HwndOf(intptr_t hWnd)
{
	static MonoMethod *fromHandle;
	void *args[1] = { &hWnd };

	if (!fromHandle)
		fromHandle = FindMethod("System.Windows.Forms.Hwnd:ObjectFromHandle(intptr)");
	return mono_runtime_invoke(fromHandle, NULL, args, NULL);
}

/* Mono gives each control a whole X window, which holds the frame, and a client window inside
 * it; Control.Handle is the client one. The window DC starts at the window's top-left corner: on
 * the whole window where a frame shows around the client, else on the client window covering it. */
static intptr_t WindowAtCorner(intptr_t hWnd)
{
	MonoObject *hwnd = HwndOf(hWnd);
	MonoRectangle client;
	intptr_t whole;

	if (!hwnd)
		return hWnd;
	mono_field_get_value(hwnd, mono_class_get_field_from_name(HwndClass(), "client_rectangle"), &client);
	mono_field_get_value(hwnd, mono_class_get_field_from_name(HwndClass(), "whole_window"), &whole);
	return (client.X > 0 || client.Y > 0) ? whole : hWnd;
}

/* A libgdiplus Graphics on the window: the handle Graphics.FromHdc takes under Mono. */
intptr_t GetWindowDC(intptr_t hWnd)
{
	void *graphics = NULL;
	if (GdipCreateFromXDrawable_linux((unsigned long)WindowAtCorner(hWnd), Display(), &graphics) != 0)
		return 0;
	return (intptr_t)graphics;
}

/* Windows keeps no frame paint pending once WM_NCPAINT is sent, whoever handles it; Mono waits
 * for its own default procedure, and until then queues no paint of the window. Releasing the
 * window DC ends the window's painting through it, so the frame paint is marked done here. */
int ReleaseDC(intptr_t hWnd, intptr_t hDC)
{
	MonoObject *hwnd = HwndOf(hWnd);
	mono_bool done = 0;

	if (hwnd)
		mono_field_set_value(hwnd, mono_class_get_field_from_name(HwndClass(), "nc_expose_pending"), &done);
	return hDC && GdipDeleteGraphics((void *)hDC) == 0;
}

intptr_t SendMessage(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
	static MonoMethod *send;
	void *args[4] = { &hwnd, &wMsg, &wParam, &lParam };

	if (!send)
		send = FindMethod("System.Windows.Forms.XplatUI:SendMessage(intptr,System.Windows.Forms.Msg,intptr,intptr)");
	return InvokeIntPtr(send, args);
}

/* Mono's default window procedure; for WM_PAINT it marks the paint as done, as Windows' does. */
intptr_t DefWindowProc(intptr_t hwnd, int iMsg, intptr_t wParam, intptr_t lParam)
{
	static MonoMethod *create, *defWndProc;
	void *args[4] = { &hwnd, &iMsg, &wParam, &lParam };
	MonoObject *message;

	if (!create) {
		create = FindMethod("System.Windows.Forms.Message:Create(intptr,int,intptr,intptr)");
		defWndProc = FindMethod("System.Windows.Forms.XplatUI:DefWndProc(System.Windows.Forms.Message&)");
	}
	message = mono_runtime_invoke(create, NULL, args, NULL);
	args[0] = mono_object_unbox(message);
	return InvokeIntPtr(defWndProc, args);
}
