#!/bin/sh
# Stand-in for the Minecraft server's start script; the server is not rebuilt.
# It leaves what a server leaves when it stops: a world file in its folder.
echo "world saved" > world.dat
