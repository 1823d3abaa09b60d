// Placeholder with no code; the plug-in stand-ins live in the folders beside it.
