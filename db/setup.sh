# Installs Mono and PostgreSQL where missing, starts the server, creates the administrator's
# login and the gam database and loads the schema. Run as root.
set -e
cd "$(dirname "$0")"
command -v mono >/dev/null && command -v pg_ctlcluster >/dev/null || { apt-get update; DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete postgresql; }
service postgresql start
as_postgres() { runuser -u postgres -- "$@"; }
as_postgres psql -tAc "SELECT 1 FROM pg_roles WHERE rolname = 'gamadmin'" | grep -q 1 || as_postgres psql -c "CREATE ROLE gamadmin LOGIN PASSWORD 'gam admin'"
as_postgres psql -tAc "SELECT 1 FROM pg_database WHERE datname = 'gam'" | grep -q 1 || as_postgres createdb -O gamadmin gam
PGPASSWORD='gam admin' psql -q -h localhost -U gamadmin -d gam -f gam.sql
