#!/usr/bin/env bash
# Starts the TelreTia Weighing System with the stand-ins it needs: the SQL Server stand-in (127.0.0.1:1433,
# data in run/data, login sa / TelreTia1), the Device Manager stand-in (127.0.0.1:8020, weights typed into
# run/devicemanager.in), the licence server stand-in (127.0.0.1:8060), the mail server stand-in (127.0.0.1:2525,
# messages in run/mail) and the SMS gateway stand-in (127.0.0.1:2775, messages in run/sms), each unless it already runs;
# then the program, on an Xvfb display when none is set.
set -e
cd "$(dirname "$0")"
dotnet build src/TelreTia.csproj -nologo -v q >/dev/null
for project in stubs/SqlServer stubs/DeviceManager stubs/LicenseServer stubs/MailServer stubs/SmsGateway; do dotnet build "$project" -nologo -v q >/dev/null; done
mkdir -p run

listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

if ! listening 1433; then
    nohup dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll 1433 run/data sa TelreTia1 > run/sqlserver.log 2>&1 &
fi
if ! listening 8020; then
    [ -p run/devicemanager.in ] || mkfifo run/devicemanager.in
    (tail -f run/devicemanager.in | dotnet stubs/DeviceManager/bin/Debug/net10.0/DeviceManagerStandIn.dll 8020 Scale1:kg > run/devicemanager.log 2>&1 &)
fi
if ! listening 8060; then
    nohup dotnet stubs/LicenseServer/bin/Debug/net10.0/LicenseServerStandIn.dll 8060 > run/licenseserver.log 2>&1 &
fi
if ! listening 2525; then
    nohup dotnet stubs/MailServer/bin/Debug/net10.0/MailServerStandIn.dll 2525 run/mail > run/mailserver.log 2>&1 &
fi
if ! listening 2775; then
    nohup dotnet stubs/SmsGateway/bin/Debug/net10.0/SmsGatewayStandIn.dll 2775 run/sms > run/smsgateway.log 2>&1 &
fi
sleep 2

if [ -z "$DISPLAY" ]; then
    Xvfb :99 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    export DISPLAY=:99
    sleep 1
fi
cd src/bin/Debug/net48
exec mono TelreTia.exe "$@"
