#!/bin/bash
# Starts or stops the tests' SFTP server: Debian's OpenSSH server, listening on 127.0.0.1 only,
# on port $SFTP_PORT (2222 by default). "start" makes everything at run time in $SFTP_TEST_DIR
# (/tmp/sftp-test by default): the host key, and a test user with a random password and an
# RSA key pair whose private key is encrypted with that same password. A second server on the
# next port offers only a cipher and MAC that the client lacks, so its key exchange fails before
# the host key is sent. Run as root.
set -e
PORT=${SFTP_PORT:-2222}
DIR=${SFTP_TEST_DIR:-/tmp/sftp-test}
TEST_USER=sftptest

case "$1" in
start)
    for pid in "$DIR"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true; done
    rm -rf "$DIR"
    mkdir -p "$DIR" /run/sshd
    ssh-keygen -q -t ed25519 -N '' -f "$DIR/host_key"
    id "$TEST_USER" >/dev/null 2>&1 || useradd -m -s /bin/sh "$TEST_USER"
    TEST_HOME=$(getent passwd "$TEST_USER" | cut -d: -f6)
    echo "$TEST_USER" > "$DIR/user"
    head -c 18 /dev/urandom | base64 | tr -d '+/=' > "$DIR/password"
    echo "$TEST_USER:$(cat "$DIR/password")" | chpasswd
    ssh-keygen -q -t rsa -b 2048 -N "$(cat "$DIR/password")" -f "$DIR/id_rsa"
    install -d -m 700 -o "$TEST_USER" "$TEST_HOME/.ssh"
    install -m 600 -o "$TEST_USER" "$DIR/id_rsa.pub" "$TEST_HOME/.ssh/authorized_keys"
    cat > "$DIR/sshd_config" <<CONFIG
ListenAddress 127.0.0.1
Port $PORT
HostKey $DIR/host_key
PidFile $DIR/sshd.pid
PasswordAuthentication yes
PubkeyAuthentication yes
UsePAM no
Subsystem sftp internal-sftp
CONFIG
    /usr/sbin/sshd -f "$DIR/sshd_config"
    /usr/sbin/sshd -f "$DIR/sshd_config" -o Port=$((PORT + 1)) -o PidFile="$DIR/mismatch.pid" \
        -o Ciphers=aes128-ctr -o MACs=umac-128@openssh.com
    echo "SFTP server on 127.0.0.1:$PORT, user $TEST_USER, files in $DIR"
    ;;
stop)
    for pid in "$DIR"/*.pid; do [ -f "$pid" ] && kill "$(cat "$pid")" || true; done
    ;;
*)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
