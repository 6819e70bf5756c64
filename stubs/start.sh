#!/bin/bash
# Start command: builds the program and the stand-in board, starts the board on 127.0.0.1 port 7,
# points GraphGenCNNManager.exe.config at it, puts Fashion-MNIST's t10k set beside the exe under
# the names that the program opens, and starts the program.
set -e
cd "$(dirname "$0")/.."
dotnet build src/GraphGenCNNManager.csproj
dotnet build stubs/Board/Board.csproj
out=src/bin/Debug/net48
sed -i 's|<value>192.168.1.10</value>|<value>127.0.0.1</value>|' $out/GraphGenCNNManager.exe.config
for name in images-idx3 labels-idx1; do
  gunzip -c "$(dpkg -L dataset-fashion-mnist | grep "t10k-$name-ubyte.gz")" > "$out/t10k-${name/-/.}-ubyte"
done
mono stubs/Board/bin/Debug/net48/Board.exe 127.0.0.1 7 &
trap "kill $!" EXIT
sleep 1
cd $out
mono GraphGenCNNManager.exe
