# The launcher's test: builds it and the msi.dll stand-in, then runs it under Mono.
set -e
dotnet build -v q src/DbRepair.DbRepairLauncher
cc -shared -fPIC -o stubs/libmsi.so stubs/msi.c
export LD_LIBRARY_PATH=stubs MSI_PRODUCTS=$(mktemp)
code={D8A1DC6C-8EDA-4135-8E82-6F4EEA116B2F}
printf "$code {1} tests\n$code {2} stubs\n$code {3} stubs\n" > $MSI_PRODUCTS
run="mono src/DbRepair.DbRepairLauncher/bin/Debug/net48/DbRepair.DbRepairLauncher.exe"
out=$($run)
[ "$out" = "$PWD/stubs/DbRepair.exe /forcerebuild" ]
: > $MSI_PRODUCTS
out=$($run)
[ -z "$out" ]
echo "2 passed, 0 failed"
