# Plain stand-in for Round Archive's start script.
param(
    [switch]$NoBrowser,
    [string]$DataDir = "$PSScriptRoot/../../data",
    [int]$Port = 8080,
    [string]$ArchiveCache = "$DataDir/cache"
)
New-Item -ItemType Directory -Force -Path $DataDir, $ArchiveCache | Out-Null
if (-not $NoBrowser) {
    Start-Process "http://localhost:$Port/"
}
