#!/bin/bash
# Builds every project of Calvanex.sln and runs every test project under tests/, then prints one
# line "N passed, N failed". Starts the services the tests use first (.ci/start-services).
# Usage: bash test.sh
cd "$(dirname "$0")"
ROOT="$(pwd)"
export MONO_IOMAP=all
bash .ci/start-services || { echo "0 passed, 1 failed"; exit 1; }
dotnet build Calvanex.sln -nologo -v q -clp:ErrorsOnly || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
RESULTS="$ROOT/.test-results"; rm -rf "$RESULTS"; mkdir -p "$RESULTS"
passed=0; failed=0
XUNIT_CONSOLE="$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe 2>/dev/null | head -1)"
for proj in tests/*/*.csproj; do
  name="$(basename "$proj" .csproj)"; dir="$(dirname "$proj")"
  tf="$(sed -n 's:.*<TargetFramework>\(.*\)</TargetFramework>.*:\1:p' "$proj" | head -1)"
  log="$RESULTS/$name.log"
  if [ "$tf" = net48 ]; then
    (cd "$dir/bin/Debug/net48" && mono "$XUNIT_CONSOLE" "$name.dll" -noappdomain -parallel none) 2>&1 | tee "$log"
    line="$(grep -E 'Total: [0-9]+' "$log" | tail -1)"
    t=$(echo "$line" | sed -n 's/.*Total: \([0-9]*\).*/\1/p'); e=$(echo "$line" | sed -n 's/.*Errors: \([0-9]*\).*/\1/p')
    f=$(echo "$line" | sed -n 's/.*Failed: \([0-9]*\).*/\1/p'); s=$(echo "$line" | sed -n 's/.*Skipped: \([0-9]*\).*/\1/p')
    if [ -z "$t" ]; then failed=$((failed+1)); else passed=$((passed+t-f-e-s)); failed=$((failed+f+e)); fi
  else
    dotnet test "$proj" --no-build -nologo 2>&1 | tee "$log"
    line="$(grep -E 'Passed:|Failed:' "$log" | grep -E 'Total:' | tail -1)"
    p=$(echo "$line" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p'); f=$(echo "$line" | sed -n 's/.*Failed: *\([0-9]*\).*/\1/p')
    if [ -z "$p" ]; then failed=$((failed+1)); else passed=$((passed+p)); failed=$((failed+f)); fi
  fi
done
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
