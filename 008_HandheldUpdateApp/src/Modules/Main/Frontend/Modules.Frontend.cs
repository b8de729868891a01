namespace HandheldUpdateApp.Modules.Main.Frontend;
