#!/usr/bin/env bash
# Builds every project of the solution into out/ and runs all xunit tests under mono and Xvfb.
# Prints "N passed, N failed" on a line of its own; exits non-zero when the build or a test fails.
set -u -o pipefail
cd "$(dirname "$0")"

dotnet build VelleRa.slnx -nologo || { echo "build failed"; echo "0 passed, 0 failed"; exit 1; }

# The tests project copies the runner into out/, so code under test finds the data the programs
# keep beside their executable (Themes/).
runner=out/xunit.console.exe
[ -f "$runner" ] || { echo "xunit runner not found: $runner"; echo "0 passed, 0 failed"; exit 1; }

log=$(mktemp)
MONO_IOMAP=all xvfb-run -a mono "$runner" out/*.Tests.dll -verbose 2>&1 | tee "$log"
rc=$?

# Runner summary lines read: "<assembly>  Total: 3, Errors: 0, Failed: 0, Skipped: 0, Time: ..."
read -r total errors failed skipped < <(awk '
    /Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+/ {
        for (i = 1; i <= NF; i++) { v = $(i + 1); sub(",", "", v)
            if ($i == "Total:") t += v; if ($i == "Errors:") e += v
            if ($i == "Failed:") f += v; if ($i == "Skipped:") s += v }
        seen = 1 }
    END { print t + 0, e + 0, f + 0, s + 0 }' "$log")
rm -f "$log"
passed=$((total - failed - skipped))
failed=$((failed + errors))
# No summary at all means the runner did not run the tests: count that as a failure.
[ "$total" -gt 0 ] || { echo "the test runner ended (code $rc) before its summary"; rc=1; [ "$failed" -gt 0 ] || failed=1; }
echo "$passed passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
