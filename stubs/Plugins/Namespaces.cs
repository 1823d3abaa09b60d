// Placeholder so the plug-in stand-in assembly builds; the stand-in issues fill it.
