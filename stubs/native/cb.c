/* Stand-in for the maker's native combo box helper "cb": a plain one that keeps what it is given,
 * the frame colour and the handle of the list window it was switched on. */
#include <stdint.h>

static int frameColor;
static intptr_t listWindow;

void SetFrameColor(int color)
{
	frameColor = color;
}

void SwitchComboBox(intptr_t hWnd)
{
	listWindow = hWnd;
}
