#!/usr/bin/env bash
# Uruchamia w tle zamienniki serwerów, o ile jeszcze nie działają, każdy na nowej bazie z przykładowymi danymi:
#  - Microsoft SQL Server: stubs/SqlServer (TDS nad SQLite) na 127.0.0.1:${TELDALIN_PORT_SQL:-14330}, schemat sql/schemat.sql i dane stubs/dane.sql,
#  - Active Directory: slapd (stubs/slapd.conf) na 127.0.0.1:${TELDALIN_PORT_LDAP:-3890}, katalog stubs/ad.ldif.
set -e
cd "$(dirname "$0")/.."
katalog=/tmp/teldalin
port_sql=${TELDALIN_PORT_SQL:-14330}
port_ldap=${TELDALIN_PORT_LDAP:-3890}
mkdir -p "$katalog"
dziala() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
czekaj() { for _ in $(seq 100); do dziala "$1" && return 0; sleep 0.2; done; echo "Port $1 nie odpowiada" >&2; return 1; }

if ! dziala "$port_sql"; then
	dotnet build stubs/SqlServer -c Release -o "$katalog/sqlserver" -v q -nologo >/dev/null
	rm -f "$katalog/kadry.db"
	setsid nohup dotnet "$katalog/sqlserver/SqlServer.dll" "$port_sql" "$katalog/kadry.db" >"$katalog/sqlserver.log" 2>&1 < /dev/null &
	czekaj "$port_sql"
	export TELDALIN_SQL="Data Source=127.0.0.1,$port_sql;Initial Catalog=KADRY;User ID=sa;Password=Haslo123"
	for plik in sql/schemat.sql stubs/dane.sql; do TELDALIN_PLIK=$plik csharp -r:System.Data stubs/Wczytaj.cs; done
fi

if ! dziala "$port_ldap"; then
	rm -rf "$katalog/ldap" && mkdir -p "$katalog/ldap"
	slapadd -f stubs/slapd.conf -l stubs/ad.ldif
	slapd -f stubs/slapd.conf -h "ldap://127.0.0.1:$port_ldap/"
	czekaj "$port_ldap"
fi
echo "SQL Server: Data Source=127.0.0.1,$port_sql;Initial Catalog=KADRY;User ID=sa;Password=Haslo123"
echo "AD: LDAP://127.0.0.1:$port_ldap/CN=Users,DC=acme,DC=office (cn=admin,dc=acme,dc=office / Haslo123)"
