// The zip classes come from the SharpZipLib package, under the names this library uses.
global using ZipEntry = ICSharpCode.SharpZipLib.Zip.ZipEntry;
global using ZipFile = ICSharpCode.SharpZipLib.Zip.ZipFile;
global using ZipInputStream = ICSharpCode.SharpZipLib.Zip.ZipInputStream;
global using ZipOutputStream = ICSharpCode.SharpZipLib.Zip.ZipOutputStream;
global using Crc32 = ICSharpCode.SharpZipLib.Checksum.Crc32;
global using BZip2InputStream = ICSharpCode.SharpZipLib.BZip2.BZip2InputStream;
global using BZip2OutputStream = ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream;
