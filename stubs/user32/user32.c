/* Stand-in for USER32.DLL, which Mono lacks: the two calls of MyProcess, both reporting success. */
int ShowWindow(void *hWnd, int nCmdShow) { return 1; }
int SetForegroundWindow(void *hWnd) { return 1; }
