#!/usr/bin/env bash
# Lays out what the product's installer would: the registry values CompanyName and InstallPath,
# InstallPath with License\Version.dat, License\LicenseTo.dat, Branding\Branding.dll and Bin\ (the
# built program), and the application-data Configurations folder with the shipped preferences.
# Usage: install/install.sh [INSTALL_PATH]   (default /opt/PDFSignSeal; run as root for HKLM)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")
dest=${1:-/opt/PDFSignSeal}
company=$(sed -n 's/^CompanyName=//p' "$here/Branding.txt")

mkdir -p "$dest/License" "$dest/Branding" "$dest/Bin"
read -r major minor patch build < <(grep -v '^#' "$here/Version.txt")
perl -e 'print pack("l<l<l<q<", @ARGV)' "$major" "$minor" "$patch" "$build" > "$dest/License/Version.dat"
cp "$here/LicenseTo.txt" "$dest/License/LicenseTo.dat"
tmp=$(mktemp -d)
resgen "$here/Branding.txt" "$tmp/Branding.resources" > /dev/null
mv "$tmp/Branding.resources" "$dest/Branding/Branding.dll"; rmdir "$tmp"

dotnet build "$root/src/PDFSnS.csproj" -nologo -v q -o "$dest/Bin" > /dev/null

# Mono keeps the registry in files; a 64-bit Mono reads the Wow6432Node key.
csharp -e "var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\Wow6432Node\\Dallanix\\PDFSignNSeal\\settings\"); k.SetValue(\"CompanyName\", \"$company\"); k.SetValue(\"InstallPath\", \"$dest\"); k.Close();"

appdata="${XDG_CONFIG_HOME:-$HOME/.config}/$company/PDF Sign&Seal"
mkdir -p "$appdata/Configurations/Appearances" "$appdata/Logs"
if [ -d "$root/src/PDFSnS/Configurations" ]; then
  cp -r "$root/src/PDFSnS/Configurations/." "$appdata/Configurations/"
fi
echo "installed to $dest; application data in $appdata"
