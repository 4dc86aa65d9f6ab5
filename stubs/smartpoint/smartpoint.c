/* Stand-in for Travelport Smartpoint, the desktop program that hosts the button bar: it does
   nothing but wait until it is killed. Build it as Travelport.Smartpoint.App.exe, so that its
   process has Smartpoint's name. */
#include <unistd.h>

int main(void)
{
  for (;;) pause();
}
