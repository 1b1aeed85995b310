#!/usr/bin/env python3
"""Finds which first-commit files of a project don't compile yet: its <Compile Remove> list.

  python3 .ci/compile-remove.py PROJECT.csproj [--reset] [--write] [--any] [--name NAME]

Works on a private copy of the project (.<project>.<NAME>.tmp.csproj beside it, built under
/tmp/mhobj-NAME), so that several people can check at once. It builds, moves every first-commit
file that has an error into the list between <!-- compile-remove:begin --> and
<!-- compile-remove:end -->, and repeats until the build passes. --reset starts from an empty list;
--write puts the final list into the real project; --any also lists
failing files that are not the first commit's (a check while they are being written). Errors in files that are not the first
commit's stop the loop and are printed: those are to be mended, not removed.
"""
import os, re, subprocess, sys

FIRST = "8d9156c9d19b38d3ca631b177d4714ccc102e061"
ERR = re.compile(r"^(/[^(]+\.(?:cs|hx))\(\d+,\d+\): error (CS\d+): (.*?) \[")
LINE = re.compile(r'#line\s+(?:\d+\s+)?"([^"]+)"')

def line_map(pdir, first, root):
    """Where a #line directive points an error at a .hx path: that path -> the .cs files naming it."""
    out = {}
    for rel in first:
        path = os.path.join(root, rel)
        if rel.endswith(".cs") and path.startswith(pdir + os.sep) and os.path.exists(path):
            for hx in set(LINE.findall(open(path, encoding="utf-8", errors="replace").read())):
                out.setdefault(os.path.normpath(os.path.join(os.path.dirname(path), hx)), set()).add(path)
    return out
MARK = re.compile(r"(<!-- compile-remove:begin -->\n)(.*?)(\s*<!-- compile-remove:end -->)", re.S)

def with_list(text, removed):
    m = MARK.search(text)
    body = "".join(f'    <Compile Remove="{r}" />\n' for r in sorted(removed))
    return text[:m.start(2)] + body + text[m.end(2):]

def main():
    args = sys.argv[1:]
    proj = os.path.abspath(args[0])
    name = args[args.index("--name") + 1] if "--name" in args else str(os.getpid())
    pdir = os.path.dirname(proj)
    root = subprocess.run(["git", "rev-parse", "--show-toplevel"], capture_output=True, text=True,
                          cwd=pdir).stdout.strip()
    first = set(subprocess.run(["git", "ls-tree", "-r", "--name-only", FIRST], capture_output=True,
                               text=True, cwd=root).stdout.split())
    text = open(proj).read()
    m = MARK.search(text)
    if not m:
        sys.exit("markers not found in " + proj)
    hx = line_map(pdir, first, root)
    any_file = "--any" in args
    removed = set() if "--reset" in args else set(re.findall(r'<Compile Remove="([^"]+)"', m.group(2)))
    stem = os.path.splitext(os.path.basename(proj))[0]
    copy = os.path.join(pdir, f".{stem}.{name}.tmp.csproj")
    env = dict(os.environ, MH_OBJ=f"/tmp/mhobj-{name}")
    rc = 1
    try:
        for rnd in range(80):
            open(copy, "w").write(with_list(text, removed))
            out = subprocess.run(["dotnet", "build", copy, "-v", "q", "-nologo", "-clp:NoSummary"],
                                 capture_output=True, text=True, env=env).stdout
            bad, foreign = set(), set()
            for line in out.splitlines():
                e = ERR.match(line.strip())
                if not e:
                    continue
                for path in hx.get(os.path.normpath(e.group(1)), {e.group(1)}):
                    if (any_file or os.path.relpath(path, root) in first) and path.startswith(pdir + os.sep):
                        bad.add(os.path.relpath(path, pdir))
                    else:
                        foreign.add(line.strip().split(" [")[0])
            if foreign:
                print("\n".join(sorted(foreign)[:300]))
                print(f"{len(foreign)} errors outside first-commit files of this project; stopping")
                break
            if not bad:
                if " error " in out:
                    print(out[-3000:])
                    break
                print(f"builds; {len(removed)} files in the remove list")
                rc = 0
                break
            removed |= bad
            print(f"round {rnd}: +{len(bad)} removed, {len(removed)} in all", flush=True)
    finally:
        if os.path.exists(copy):
            os.remove(copy)
    if rc == 0 and "--write" in args:
        open(proj, "w").write(with_list(text, removed))
        print("written to " + proj)
    return rc

if __name__ == "__main__":
    sys.exit(main())
