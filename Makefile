# SFNotepad under Mono: make (build), make test, make run
NUNIT  = $(shell pkg-config --libs nunit)
RUNKEY = $(HOME)/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run
export MONO_IOMAP = all

build:
	xbuild /nologo /v:minimal SFNotepad.csproj

test: build
	mkdir -p tests/bin $(RUNKEY)
	cp bin/SFNotepad.exe bin/libuser32.so bin/libuser32.dll.so src/App.config tests/bin/
	cp src/App.config tests/bin/SFNotepad.Tests.exe.config
	mcs -nologo -debug -out:tests/bin/SFNotepad.Tests.exe -r:tests/bin/SFNotepad.exe -r:System.Windows.Forms -r:System.Drawing -r:System.Xml $(NUNIT) tests/*.cs
	cd tests/bin && xvfb-run -a mono --debug SFNotepad.Tests.exe

run: build
	mkdir -p $(RUNKEY)
	cd bin && mono SFNotepad.exe

.PHONY: build test run
