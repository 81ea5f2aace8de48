#!/usr/bin/env python3
# Stand-in for the serial device (no device is on these machines): the terminal side of its
# protocol on stdin/stdout, run by stubs/device.sh behind a socat pty. Frames end with "\r";
# "\n" is dropped. Reply lines end with "\r\n".
import sys

ALIVE = ["~00@alive", "~00@alive"]


def reply(frame, waiting_for_password):
    """Returns the reply lines to one frame and whether a password is awaited next."""
    if frame == "#TERM_START":
        return ["~00@term", "Terminal ready"] + ALIVE, False
    if frame in ("", "#ANATA 10"):
        return [], waiting_for_password
    if waiting_for_password:
        return ["1 Password accepted"] + ALIVE, False
    if frame == "#login)#":
        # The device waits for the password: no alive lines follow.
        return ["Password:"], True
    if frame == "#(#":
        return ["Cancelled"] + ALIVE, False
    if frame.startswith("#") and frame.endswith(")#"):
        return ["> " + frame[1:-2]] + ALIVE, False
    return [], False


def main():
    waiting_for_password = False
    frame = b""
    while True:
        byte = sys.stdin.buffer.read(1)
        if not byte:
            return
        if byte == b"\n":
            continue
        if byte != b"\r":
            frame += byte
            continue
        lines, waiting_for_password = reply(frame.decode("latin-1"), waiting_for_password)
        frame = b""
        for line in lines:
            sys.stdout.buffer.write(line.encode("latin-1") + b"\r\n")
        sys.stdout.buffer.flush()


if __name__ == "__main__":
    main()
