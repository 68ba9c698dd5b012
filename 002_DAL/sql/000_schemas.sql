-- Schemas of the database the four parts use.
create schema if not exists arquivo;
create schema if not exists manutencao;
create schema if not exists ixlanor;
create schema if not exists integracao;
